using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using UpdaterLogic;

namespace UpdaterExample
{
    /// <summary>
    /// Example for the updater library: loads the remote version XML, compares it with the
    /// local version and downloads the setup if the remote version is newer.
    /// </summary>
    public class Program
    {
        #region Main

        /// <summary>
        /// Entry point. Usage: UpdaterExample.exe &lt;update url&gt; &lt;local version x.x.x&gt;
        /// </summary>
        /// <param name="args">The update URL and the local version.</param>
        /// <returns>0 on success, 1 on a wrong call, 2 on a failed update check or download.</returns>
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: UpdaterExample.exe <update url> <local version x.x.x>");
                return 1;
            }

            UpdaterData local = new UpdaterData();
            local.UpdateURL = args[0];
            try
            {
                local.SetVersionString(args[1]);
            }
            catch (FormatException ex)
            {
                Console.Error.WriteLine("Wrong local version '" + args[1] + "': " + ex.Message);
                return 1;
            }

            try
            {
                UpdateLogic logic = new UpdateLogic();
                RemoteUpdateData remote = logic.LoadRemoteData(local.UpdateURL);
                Console.WriteLine("Local version:  " + local.GetVersionString());
                Console.WriteLine("Remote version: " + remote.GetVersionString() + " (released " + remote.ReleaseDate.ToString("yyyy-MM-dd") + ")");
                Console.WriteLine("Information:    " + remote.InformationURL);

                if (!logic.UpdateNeeded(local, remote))
                {
                    Console.WriteLine("No update needed.");
                    return 0;
                }

                Console.WriteLine("Update available, downloading " + remote.DownloadURL);
                return DownloadSetup(remote.DownloadURL);
            }
            catch (Exception ex) when (ex is WebException || ex is System.Xml.XmlException)
            {
                Console.Error.WriteLine("Update check failed: " + ex.Message);
                return 2;
            }
        }

        #endregion

        #region Download

        /// <summary>
        /// Downloads the setup with the WebDownloader and waits until the download has completed.
        /// </summary>
        /// <param name="url">The URL of the setup file.</param>
        /// <returns>0 if the setup was downloaded, else 2.</returns>
        private static int DownloadSetup(string url)
        {
            WebDownloader downloader = new WebDownloader(url);
            AsyncCompletedEventArgs result = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                downloader.Client.DownloadFileCompleted += (sender, e) => { result = e; done.Set(); };
                string path = downloader.DownloadFile();
                done.WaitOne();

                if (result.Error != null)
                {
                    Console.Error.WriteLine("Download failed: " + result.Error.Message);
                    return 2;
                }
                Console.WriteLine("Setup saved to: " + path);
            }
            return 0;
        }

        #endregion
    }
}
