/*
 * Decides whether the server's version is newer than the local one, fetches the server's XML
 * description, and launches the setup program. StartUpdateSetup runs the temp-folder file named
 * FILENAME, the same path that WebDownloader.DownloadFile fills asynchronously.
 */
using System.IO;
using System.Diagnostics;

namespace UpdaterLogic
{
    public class UpdateLogic
    {
        public const string FILENAME = "update_setup.exe";

        /// <summary>
        /// For example, remote 1.4.9 against local 1.5.3 gives false, because the minor version is
        /// lower. Remote 1.6.0 against local 1.5.3 gives true.
        /// </summary>
        public bool UpdateNeeded(UpdaterData local, RemoteUpdateData remote)
        {
            if (remote.MajorVersion > local.MajorVersion)
                return true;

            if (remote.MinorVersion > local.MinorVersion
                && remote.MajorVersion >= local.MajorVersion)
                return true;

            if (remote.BugfixVersion > local.BugfixVersion
                && remote.MinorVersion >= local.MinorVersion
                && remote.MajorVersion >= local.MajorVersion)
                return true;

            return false;
        }

        public void StartUpdateSetup()
        {
            string path = Path.Combine(Path.GetTempPath(), UpdateLogic.FILENAME);
            
            Process.Start(path);
        }

        public RemoteUpdateData LoadRemoteData(string url)
        {


            RemoteUpdateData data = new RemoteUpdateData();

            string result;
            WebDownloader downloader = new WebDownloader(url);
            result = downloader.DownloadAsText();

            if (result != null && result == "")
            {
                // An empty response returns the default instance, with IsValid false.
                return data;
            }

            data.ReadFromXml(result);
            return data;

        }

    }
}
