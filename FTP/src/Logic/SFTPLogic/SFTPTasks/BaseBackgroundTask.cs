/*
 * Base class for the SFTP background jobs. It is a BackgroundWorker whose constructor wires the
 * DoWork, ProgressChanged and RunWorkerCompleted events to handlers, and subclasses supply the
 * work and completion parts. Each task builds one SFTPConnector lazily from its FTPSetting and
 * reuses it for every later call.
 */
using FTP.Logic.SFTPLogic;
using System.ComponentModel;

namespace FTP.Logic.SFTPLogic.SFTPTasks
{
    public abstract class BaseBackgroundTask : BackgroundWorker
    {
        protected FolderUploadProgress _progress;
        private FTPSetting _ftpsetting = null;
        private SFTPConnector _connector = null;
        /// <summary>
        /// Subclasses call ReportProgress, which BackgroundWorker rejects with
        /// InvalidOperationException unless reportProgress was true.
        /// </summary>
        public BaseBackgroundTask(bool reportProgress, bool supportsCancellation)
        {
            WorkerReportsProgress = reportProgress;
            WorkerSupportsCancellation = supportsCancellation;
            DoWork += BaseBackgroundTask_DoWork;
            ProgressChanged += BaseBackgroundTask_ProgressChanged;
            RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;

        }

        protected abstract void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e);
        protected abstract void BaseBackgroundTask_DoWork(object sender, DoWorkEventArgs e);

        /// <summary>
        /// Does nothing, so progress reaches only the handlers the owner adds to ProgressChanged.
        /// </summary>
        protected void BaseBackgroundTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// FTPSetting must be set before the first call. The connector is built only once, and a
        /// later change to FTPSetting does not reach it.
        /// </summary>
        protected SFTPConnector GetConnector()
        {
            if (_connector == null)
            {
                _connector = new SFTPConnector(_ftpsetting);
            }
            return _connector;
        }

        public FTPSetting FTPSetting
        {
            get
            {
                return _ftpsetting;
            }
            set
            {
                _ftpsetting = value;
            }
        }

    }
}
