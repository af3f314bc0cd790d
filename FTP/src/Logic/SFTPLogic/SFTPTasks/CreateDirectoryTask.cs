/*
 * Background job that connects and creates one remote folder at NewDirectoryPath. It reports fixed
 * steps of 25, 50 and 60 percent, each with a status text as user state. An error from
 * CreateDirectory ends DoWork, and BackgroundWorker passes it to the completion arguments, which
 * the empty completion handler ignores.
 */
using FTP.Logic.SFTPLogic;
using System.ComponentModel;
using System.IO;


namespace FTP.Logic.SFTPLogic.SFTPTasks
{
    public class CreateDirectoryTask : BaseBackgroundTask
    {
        public string NewDirectoryPath
        {
            get;
            set;
        }

        public CreateDirectoryTask(bool reportProgress, bool supportsCancellation)
            : base(reportProgress, supportsCancellation)
        {
            NewDirectoryPath = string.Empty;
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

            ReportProgress(60, "Creating Directory: " + NewDirectoryPath);
            // The connector logs and rethrows any failure, so an existing or invalid path ends the
            // work with an error.
            connector.CreateDirectory(NewDirectoryPath);
        }
    }
}
