namespace FTP.Logic.SFTPLogic.SFTPTasks
{
    /// <summary>
    /// Upload a file
    /// </summary>
    public class UploadFileTask : BaseBackgroundTask
    {
        #region Public properties

        /// <summary>
        /// File name
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Target directory to copy to
        /// </summary>
        public string TargetDir { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs an instance of UploadFileTask
        /// </summary>
        /// <param name="reportProgress">True to report progress</param>
        /// <param name="supportsCancellation">True to support cancellation</param>
        public UploadFileTask(bool reportProgress, bool supportsCancellation) : 
            base(reportProgress, supportsCancellation)
        {
            // Both default to empty strings. The upload uses whatever values they hold when the
            // worker runs.
            FileName = string.Empty;
            TargetDir = string.Empty;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Background worker completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void BackgroundWorker_RunWorkerCompleted(object sender, 
            System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Runs in the background
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void BaseBackgroundTask_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //Get the connector
            var connector = GetConnector();

            //Connect 
            ReportProgress(25, "Connecting to host...");
            // The fixed steps 25, 50 and 60 cover connecting and the start of the upload, before
            // the connector reports progress of its own.
            connector.Connect();
            ReportProgress(50, "Connected.");

            //Execute upload 
            ReportProgress(60, "Uploading file: " + System.IO.Path.GetFileName(FileName));
            // Subscribe before UploadFile so that progress raised during the transfer reaches
            // ReportProgress. From then on the percentage comes from the connector's FileProgress
            // rather than from the fixed steps.
            connector.FileProgressChanged += Connector_FileProgressChanged;
            connector.UploadFile(TargetDir, FileName);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// File progress changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progress"></param>
        private void Connector_FileProgressChanged(object sender, FileProgress progress)
        {
            //Report the progress 
            ReportProgress(progress.CurrentPercentage, progress);
        }

        #endregion
    }
}
