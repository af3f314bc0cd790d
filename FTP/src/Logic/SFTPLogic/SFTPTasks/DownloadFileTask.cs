/*
 * Background job that downloads RemoteFilePath to LocalFilePath through the task's connector.
 * After fixed steps at 25, 50 and 60 percent with status text, it forwards every
 * FileProgressChanged event of the connector. Each event becomes a ReportProgress call that
 * carries the transfer percentage and the FileProgress object.
 */
using FTP.Logic.SFTPLogic;
using System.ComponentModel;
using System.IO;

namespace FTP.Logic.SFTPLogic.SFTPTasks
{    public class DownloadFileTask : BaseBackgroundTask
    {
        public string RemoteFilePath
        {
            get;
            set;
        }
        public string LocalFilePath
        {
            get;
            set;
        }

        public DownloadFileTask(bool reportProgress, bool supportsCancellation)
            : base(reportProgress, supportsCancellation)
        {
            RemoteFilePath = string.Empty;
            LocalFilePath = string.Empty;
        }


        protected override void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        protected override void BaseBackgroundTask_DoWork(object sender, DoWorkEventArgs e)
        {
            SFTPConnector connector = GetConnector();

            ReportProgress(25, "Connecting to host...");
            connector.Connect();
            ReportProgress(50, "Connected.");

            ReportProgress(60, "Downloading file: " + System.IO.Path.GetFileName(RemoteFilePath));
            // The handler is attached before the download starts, so the first poll's event is
            // already forwarded. The event is raised on the worker thread that runs DoWork.
            connector.FileProgressChanged += Connector_FileProgressChanged;
            connector.DownloadFile(RemoteFilePath, LocalFilePath);

          
        }

        /// <summary>
        /// Passes the 0 to 100 transfer percentage on unchanged, with the progress object as user
        /// state.
        /// </summary>
        private void Connector_FileProgressChanged(object sender, FileProgress progress)
        {
            ReportProgress(progress.CurrentPercentage, progress);
        }
    }
}
