/*
 * Fetches a URL through a MyWebClient, whose requests time out after three seconds. It returns
 * either text, read back from a temporary .xml file, or a path in the temp folder where the setup
 * file is still downloading.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace UpdaterLogic
{
    public class WebDownloader
    {
        private string _url;
        private readonly WebClient _client = new MyWebClient();
        public WebClient Client { get { return _client; } }

        public WebDownloader(string url)
        {
            this._url = url;
        }

        public string DownloadAsText()
        {
            string RetVal = "";
            string path = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
            // GetTempFileName creates the empty .tmp file; only its name is used, for the .xml.
            File.Delete(path);
            path = Path.ChangeExtension(path, "xml");
            // This call is synchronous, so network errors and timeouts propagate to the caller.
            _client.DownloadFile(this._url, path);
            if (File.Exists(path))
            {
                RetVal = File.ReadAllText(path);
                Thread.Sleep(100);
                File.Delete(path);

            }
            // An empty string here means no file was written.
            return RetVal;
        }

        public string DownloadFile()
        {
            string RetVal = Path.Combine(Path.GetTempPath(), UpdateLogic.FILENAME);

            if (File.Exists(RetVal))
                File.Delete(RetVal);

            // The method returns before the download completes, so completion must be awaited
            // through the events of Client.
            _client.DownloadFileAsync(new Uri(this._url), RetVal);

            return RetVal;
        }
    }
}
