using System.ComponentModel;
using System.IO;

namespace FTP.Logic.SFTPLogic.SFTPTasks
{
    public class UploadFileTask : BaseBackgroundTask
    {
        public string FileName { get; set; }
        public string TargetDir { get; set; }
        public UploadFileTask(bool reportProgress, bool supportsCancellation)
            : base(reportProgress, supportsCancellation)
        {
            FileName = string.Empty;
            TargetDir = string.Empty;
        }

        protected override void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
          
        }

        protected override void BaseBackgroundTask_DoWork(object sender, DoWorkEventArgs e)
        {
            var connector = GetConnector();

            ReportProgress(25, "Connecting to host...");
            connector.Connect();
            ReportProgress(50, "Connected.");

            ReportProgress(60, "Uploading file: " + Path.GetFileName(FileName));
            // Subscribed only after connecting, so file percentages reach the interface only
            // during the upload; the fixed 25, 50 and 60 values before it mark the connection
            // stages.
            connector.FileProgressChanged += Connector_FileProgressChanged;
            connector.UploadFile(TargetDir, FileName);
        }

        private void Connector_FileProgressChanged(object sender, FileProgress progress)
        {
            // The user state here is the FileProgress object rather than a status string, so
            // listeners must handle both kinds.
            ReportProgress(progress.CurrentPercentage, progress);
        }

    }
}
