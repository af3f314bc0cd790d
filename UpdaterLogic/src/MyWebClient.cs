using System;
using System.Net;

namespace UpdaterLogic
{
    /// <summary>
    /// WebClient exposes no timeout, so requests are capped here; async calls ignore it.
    /// </summary>
    public class MyWebClient : WebClient
    {
        protected override WebRequest GetWebRequest(Uri uri)
        {
            // Get the base version of the WebRequest 
            WebRequest w = base.GetWebRequest(uri);

            // Set the timeout on the request to 3 seconds
            w.Timeout = 3000;

            // Return the WebRequest object
            return w;
        }
    }
}
