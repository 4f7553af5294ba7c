/*
 * Emulates the browser XMLHttpRequest object for scripts on top of HttpWebRequest. open resets all
 * per-request state and records method, address and credentials, setRequestHeader queues headers,
 * and send builds the address, writes any body and fetches the response. parseResponse then
 * records status, headers and cookies, and splits the body from any header lines the stream itself
 * begins with. In async mode the callback reports progress through onreadystatechange; in sync
 * mode send returns only after parsing. open must come before setRequestHeader and send, because
 * the dictionaries and address they use are created there.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;

namespace DLRScript.DOMHelp
{
    public class DomXmlHttpRequest
    {
        /// <summary>
        /// Numeric values passed to onreadystatechange; only loading, loaded and complete are ever
        /// raised, and only on the async path.
        /// </summary>
        public enum readystatevalues { unintialized =0,loading =1,loaded =2,interactive =3,complete = 4 }
        HttpWebResponse _response = null;
        HttpWebRequest _request;
        string _result;
        string _uri;
        string _httpMethod;
        string _allHeaders;
        Dictionary<string, string> _responseHeaders;
        Dictionary<string, string> _responseCookies;
        Dictionary<string, string> _requestHeaders;
        public Action<int> onreadystatechange;
        string _uname;
        string _pwd;
        bool _Async;
        string _httpInfo;
        string _httpStatus;
        string _httpStatusDesc;

        public DomXmlHttpRequest(){}
        public void abort() {if (_request != null) _request.Abort(); }
        public string getAllResponseHeaders() { return _allHeaders; }
        /// <summary>
        /// Names match case-sensitively, exactly as the server sent them; an unknown name, or a
        /// call before open, gives an empty string.
        /// </summary>
        public string getResponseHeader(string name) {
            if (_responseHeaders != null && _responseHeaders.ContainsKey(name))
                return _responseHeaders[name];
            return "";
        }
        public void open(string HttpMethod, string URI) { open(HttpMethod, URI, true, "", ""); }
        public void open(string HttpMethod, string URI, bool Async) { open(HttpMethod, URI, Async, "", ""); }
        public void open(string HttpMethod, string URI, bool Async, string uname) { open(HttpMethod, URI, Async, uname, ""); }
        /// <summary>
        /// Every call wipes the previous response, headers and cookies, so one object can be reused
        /// for a new request; request headers set earlier are discarded too.
        /// </summary>
        public void open(string HttpMethod, string URI
                        , bool Async, string uname, string pwd) {
            _response = null;
            _Async = Async;
            _result = "";
            _allHeaders = "";
            _responseHeaders = new Dictionary<string, string>();
            _httpMethod = HttpMethod;
            _uri = URI;
            _httpInfo = "";
            _httpStatus = "";
            _httpStatusDesc = "";
            _uname = uname; _pwd = pwd;
            _responseCookies = new Dictionary<string, string>();
            _responseHeaders = new Dictionary<string, string>();
            _requestHeaders = new Dictionary<string, string>();
        }
        public void send() { send(""); }
        public void send(string parms)
        {
            UriBuilder bu = new UriBuilder();

            if (_uri.StartsWith("./")) _uri = _uri.Substring(2);
            Uri u;
            if (!Uri.TryCreate(System.Windows.Browser.HtmlPage.Document.DocumentUri, _uri, out u))
            {//not an address, even beside the page: just a path
                bu.Path = _uri;
            }
            else
            {
                bu.Scheme = u.Scheme;
                bu.Host = u.Host;
                bu.Port = u.Port;
                bu.Path = u.AbsolutePath;
                bu.Query = u.Query;
                bu.Fragment = u.Fragment;
             }
           // Credentials travel in the address itself; a user name made only of spaces counts as
           // none.
           if (_uname.Trim().Length > 0) bu.UserName = _uname;
           if (_pwd.Length > 0) bu.Password = _pwd;
           // For GET the parameters replace any query the address already had, e.g. send("a=1") on
           // x.aspx?b=2 requests x.aspx?a=1.
           if (parms.Length > 0 && _httpMethod.ToUpper() == "GET") bu.Query = parms;
           _request = (HttpWebRequest) WebRequest.Create(bu.Uri);
           _request.Method = _httpMethod;

           foreach (KeyValuePair<string, string> kvp in _requestHeaders)
           {
                _request.Headers[kvp.Key] = kvp.Value;    
           }
           
           // Other methods send the parameters as the request body; the request stream is awaited
           // synchronously before the response is requested.
           if (_httpMethod.ToUpper() != "GET" && parms.Length > 0)
           {
               IAsyncResult asyncResult = _request.BeginGetRequestStream(null, null);
               StreamWriter sw = new StreamWriter(_request.EndGetRequestStream(asyncResult));
               sw.Write(parms);
               sw.Close();
           }
           if (_Async) {
               _request.BeginGetResponse(new AsyncCallback(retrieveRequestAsync), null);
           }
           else {
                IAsyncResult responseResult = _request.BeginGetResponse(null,null);
                _response = (HttpWebResponse) _request.EndGetResponse(responseResult);
                parseResponse();
            }
        }
        private void retrieveRequestAsync(IAsyncResult result)
        {
            Action<int> localEvent = onreadystatechange;
            // An incomplete result raises only loading and reads nothing; a completed one raises
            // loaded, then complete once the response text and headers are stored.
            if (!result.IsCompleted) {
                if(localEvent != null) localEvent((int)readystatevalues.loading);
            }
            else
            {
                _response = (HttpWebResponse)_request.EndGetResponse(result);
                if (localEvent != null) localEvent((int)readystatevalues.loaded);
                parseResponse();
                if(localEvent != null) localEvent((int)readystatevalues.complete);
            }
        }
        private void parseResponse()
        {
           if (_response == null) return;
            StringBuilder sb = new StringBuilder();
            StreamReader sr = new StreamReader(_response.GetResponseStream());
            // Status comes first from the response object; a status line at the start of the body
            // can overwrite it below.
            _httpStatus = ((int)_response.StatusCode).ToString();
            _httpStatusDesc = _response.StatusDescription;
            // Real headers go through the same line parser as header lines found in the body, so
            // each one lands in _responseHeaders, in the cookies and in the _allHeaders text.
            foreach (string header in _response.Headers.AllKeys)
                ProcessLine2ThroughN(header + ": " + _response.Headers[header], sr, sb);
            _allHeaders = sb.ToString();
            if (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                // A body starting with a status line, e.g. HTTP/1.1 404 Not Found, gives info
                // HTTP/1.1, status 404 and, by skipping 8+1+3+1 = 13 characters, description Not
                // Found; the lines after it are then read as headers.
                if (line.ToLower().StartsWith("http/")) {//returns http/1.1 200 OK or depends if server fwds on headers etc.
                    string[] httpparts = line.Split(' ');
                    _httpInfo = httpparts[0];
                    if(httpparts.Length > 1) _httpStatus = httpparts[1];
                    if(httpparts.Length > 2) _httpStatusDesc = line.Substring(_httpInfo.Length+1+_httpStatus.Length+1).Trim();
                } else  _result = line + "\n" + sr.ReadToEnd();
                while (!sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    ProcessLine2ThroughN(line, sr, sb);
                 } 
                // Rebuilt because header lines from the body may have been appended after the
                // first snapshot.
                _allHeaders = sb.ToString();
            }
            sr.Close();
        }

        private void ProcessLine2ThroughN(string line, StreamReader sr, StringBuilder sb) {
            // A blank line ends the headers: everything still unread becomes the body, and this
            // line is not added to the header text.
            if (line.Trim().Length == 0)
            {
                _result = sr.ReadToEnd();
                return;
            }
            sb.AppendLine(line);
            
            string header = "";
            string headerVal = "";
            int colonLoc = line.IndexOf(':');
            if (colonLoc != -1)
            {
                header = line.Substring(0, colonLoc);
                headerVal = line.Substring(colonLoc + 1);
                // The value keeps the space after the colon; a repeated header overwrites the
                // earlier dictionary entry, while both lines stay in the full header text.
                if (header.ToLower() == "set-cookie") setCookie(headerVal);
                _responseHeaders[header] = headerVal;
            }
            else
            {//no colon - not a header, so treat this line and the rest as the body
                _result = line + "\n" + sr.ReadToEnd();
                return;
            }
        }

        private void setCookie(string cookieValue)
        {
            // Splits on the first equals sign only, e.g. " id=5; path=/" gives name " id", leading
            // space included, and value "5; path=/"; with no equals sign the whole text is the
            // name and the value is empty.
            int equalLoc = cookieValue.IndexOf('=');
            string cookieName = "";
            string cookieVal = "";
            if (equalLoc != -1)
            {
                cookieName = cookieValue.Substring(0, equalLoc);
                cookieVal = cookieValue.Substring(equalLoc + 1);
            }
            else cookieName = cookieValue;
            _responseCookies[cookieName] = cookieVal;
        }
        /// <summary>
        /// Throws if the same name is added twice since the last open, and fails if open has not
        /// run yet.
        /// </summary>
        public void setRequestHeader(string name, string value) { _requestHeaders.Add(name,value); }
        public string responseText { get { return _result; } }
        /// <summary>
        /// Parsed from responseText on every read rather than stored.
        /// </summary>
        public XmlDoc responseXml {get {return XmlDoc.fromString(_result);}}
        public string status { get { return _httpStatus; } }
        public string statusText { get { return _httpStatusDesc; } }

    }

    public class DomDocument : DomObject
    {
         System.Windows.Browser.HtmlDocument doc;

        public DomDocument(System.Windows.Browser.HtmlDocument document):base(document) {
            doc = document;
        }
        public DomElement getElementByID(string id) {
            System.Windows.Browser.HtmlElement e = doc.GetElementById(id);
            if (e != null) return new DomElement(e);
            return null;
        }
        /// <summary>
        /// Looks elements up by tag name and returns them as a freshly built list of wrappers.
        /// </summary>
        public IEnumerable<DomElement> GetElementsByName(string tagName) {
            System.Windows.Browser.HtmlElementCollection e = doc.GetElementsByTagName(tagName);
            if (e != null) return DomElement.HtmlElementCollectionToList(e);
            return null;
        }
        /// <summary>
        /// No text node is made: the text is set on a new span element, and that span is returned.
        /// </summary>
        public DomElement createTextNode(string txt) { 
            DomElement e = createElement("span");
            e.text = txt;
            return e;
        }
        public DomElement createElement(string tagName) {
            return new DomElement(doc.CreateElement(tagName));
        }
        public DomElement getDocumentElement() {return documentElement;}
        public DomElement documentElement { 
            get {
                System.Windows.Browser.HtmlElement e = doc.DocumentElement;
                if(e != null) return new DomElement(e);
                return null;
            }
        }
    }
    public class XmlNode {}
}
