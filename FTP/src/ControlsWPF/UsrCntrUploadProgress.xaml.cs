/*
 * A WPF user control that uploads a local file or folder over FTP on a BackgroundWorker and shows
 * per-file and total progress. StartStopUpload either starts the worker with indeterminate bars or
 * stops the FTP threads and cancels it. The worker runs runUpload, which checks the connection,
 * hands a file list to an FTPAsyncClass and polls until its threads end. Progress and error
 * callbacks from the FTP object are passed through ReportProgress, so ProgressChanged updates the
 * bars and labels on the UI thread. On completion the bars are filled, any stored error is shown
 * once, and an optional timer raises ButtonCloseClicked for the host.
 */
using FTP.Logic;
using FTP.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace FTP.ControlsWPF
{
    /// <summary>
    /// Interaction logic for UsrCntrUploadProgress.xaml
    /// </summary>
    public partial class UsrCntrUploadProgress : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Created in the constructor on the UI thread, so its ProgressChanged and
        /// RunWorkerCompleted handlers run on that thread; it both runs the upload and carries the
        /// FTP callbacks back to the UI.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// Replaced on each run and null until the first one, which is why the stop paths check it
        /// before calling StopThreads.
        /// </summary>
        private FTPAsyncClass _ftpAsyncClass;
        /// <summary>
        /// A Windows Forms timer, so Tick is raised on the thread that created it and can touch the
        /// controls directly.
        /// </summary>
        private System.Windows.Forms.Timer closeTimer;

        /// <summary>
        /// False until the first UploadProgress of a run switches the bars from marquee to
        /// determinate; cleared again when a run ends or is closed, so the next run resets them
        /// too.
        /// </summary>
        private bool wasSetToDefault;
        /// <summary>
        /// The last error the upload threads reported in the current run, or null; shown in a
        /// message box when the run ends.
        /// </summary>
        private string uploadError;
        /// <summary>
        /// Must be set before a run starts; runUpload calls CheckConnection on it, and any
        /// exception this throws is shown by its catch block.
        /// </summary>
        private FTPSetting ftpSetting;
        /// <summary>
        /// A path to either a file or a folder; runUpload checks which it is on each run.
        /// </summary>
        private string localFilePath;

        private bool showTotalProgress;
        private bool buttonCloseVisible;
        private bool buttonStartStopVisible;

        private bool autoStart;
        private bool closeAfterUpload;

        public event EventHandler ButtonCloseClicked;
        public event EventHandler ButtonStartStoppClicked;
        public event PropertyChangedEventHandler PropertyChanged;

        public FTPSetting FTPSetting
        {
            get { return ftpSetting; }
            set { ftpSetting = value; }
        }

        public string LocalFilePath
        {
            get { return localFilePath; }
            set { localFilePath = value; }
        }

        public bool ShowTotalProgress
        {
            get { return showTotalProgress; }
            set { showTotalProgress = value; }
        }

        public bool ButtonCloseVisible
        {
            get { return buttonCloseVisible; }
            set { buttonCloseVisible = value; }
        }

        public bool ButtonStartStopVisible
        {
            get { return buttonStartStopVisible; }
            set { buttonStartStopVisible = value; }
        }

        public bool AutoStart
        {
            get { return autoStart; }
            set { autoStart = value; }
        }

        public bool CloseAfterUpload
        {
            get { return closeAfterUpload; }
            set { closeAfterUpload = value; }
        }

        /// <summary>
        /// With this constructor FTPSetting and LocalFilePath must be assigned through the
        /// properties before a run; the close delay is 2000 ms here.
        /// </summary>
        public UsrCntrUploadProgress()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;

            wasSetToDefault = false;

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += worker_ProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            closeTimer = new System.Windows.Forms.Timer();
            closeTimer.Interval = 2000;
            closeTimer.Tick += timer_Tick;

        }

        /// <summary>
        /// Same setup as the parameterless constructor, but it takes the setting and path directly
        /// and uses a 1500 ms close delay.
        /// </summary>
        public UsrCntrUploadProgress(FTPSetting ftpset, string filePath)
        {
            InitializeComponent();
            this.DataContext = this;

            ftpSetting = ftpset;
            localFilePath = filePath;

            wasSetToDefault = false;

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += worker_ProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            closeTimer = new System.Windows.Forms.Timer();
            closeTimer.Interval = 1500;
            closeTimer.Tick += timer_Tick;

        }

        /// <summary>
        /// Runs on the worker thread. It does not return until every FTP upload thread has stopped,
        /// so RunWorkerCompleted marks the true end of the upload. All exceptions are caught here
        /// and shown in a message box, so the completion handler never receives an error from the
        /// run.
        /// </summary>
        private void runUpload()
        {
            try
            {
                // Filled by CheckConnection and shown in brackets when the check fails.
                string errorMessage = "";
                if (ftpSetting.CheckConnection(out errorMessage))
                {
                    //when is a file, else a folder
                    if (System.IO.File.Exists(localFilePath))
                    {
                        // A one-entry list holding the file name with a leading backslash, sent
                        // with the file's folder as base; for C:\data\a.txt the list is "\a.txt"
                        // and the base is "C:\data\".
                        List<string> fileList = new List<string>(1);
                        fileList.Add(@"\" + Path.GetFileName(localFilePath));
                        _ftpAsyncClass = new FTPAsyncClass(ftpSetting, fileList);

                        // Hooked before the upload starts so no early progress or error report is
                        // missed.
                        _ftpAsyncClass.FTP.NotifyUploadProgress += new FTP.Logic.FTP.delNotifyUploadProgress(progressUpload);
                        _ftpAsyncClass.FTP.NotifyErrorMessage += new FTP.Logic.FTP.delNotifyError(ErrorMessage);

                        // A Stop clicked during the connection check cancels the run before it starts.
                        if (!worker.CancellationPending)
                        {
                            _ftpAsyncClass.uploadFiles(Path.GetDirectoryName(localFilePath) + @"\", fileList);
                        }

                        // Polling every 300 ms keeps DoWork alive while the upload threads run;
                        // StopThreads ends them, and the loop exits after that.
                        while (_ftpAsyncClass.ThreadsAreAlive)
                        {
                            Thread.Sleep(300);
                        }
                    }
                    else if (System.IO.Directory.Exists(localFilePath))
                    {
                        _ftpAsyncClass = new FTPAsyncClass(ftpSetting);
                        _ftpAsyncClass.FTP.NotifyUploadProgress += new FTP.Logic.FTP.delNotifyUploadProgress(progressUpload);
                        _ftpAsyncClass.FTP.NotifyErrorMessage += new FTP.Logic.FTP.delNotifyError(ErrorMessage);

                        // The folder case lists the files under the folder, and the folder itself
                        // is passed as the base.
                        List<string> fileList = Sync.CreateFileListWithoutPath(localFilePath);

                        if (!worker.CancellationPending)
                        {
                            _ftpAsyncClass.uploadFiles(localFilePath, fileList);
                        }

                        while (_ftpAsyncClass.ThreadsAreAlive)
                        {
                            Thread.Sleep(300);
                        }
                    }
                    else
                    {
                        errorMessage = FTPResources.FileFolderDontExists;
                        System.Windows.MessageBox.Show(errorMessage, FTPResources.FTPUpload_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show(FTPResources.ConnectionTestNegative1 + "\n" + FTPResources.ConnectionTestNegative2 + "\n[" + errorMessage + "]", FTPResources.ConnectionTest, MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, FTPResources.FTPUpload_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Clears the bars to a determinate zero and restores the default file label and percent
        /// texts.
        /// </summary>
        private void setGUItoDefault()
        {
            progressBarFile.IsIndeterminate = false;
            progressBarFile.Value = 0;
            progressBarTotal.IsIndeterminate = false;
            progressBarTotal.Value = 0;
            lblUploadFile.Content = FTPResources.LabelUploadFile;
            lblPercentFile.Content = "0 %";
            lblPercentTotal.Content = "0 %";

        }

        /// <summary>
        /// Shows indeterminate bars between Start and the first progress report, while the
        /// connection check and file listing run.
        /// </summary>
        private void setProgressBarsToMarquee()
        {
            //gui_thread
            progressBarFile.Value = 0;
            progressBarFile.IsIndeterminate = true;
            progressBarTotal.Value = 0;
            progressBarTotal.IsIndeterminate = true;
        }

        /// <summary>
        /// The worker never sets e.Cancel, so each run, including a stopped one, finishes through
        /// RunWorkerCompleted.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            //background_thread
            runUpload();
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            //ui_thread
            // Error reports also come through ReportProgress; the label shows the last one, and it
            // is kept for the message at the end of the run.
            if (e.UserState is ErrorProgress)
            {
                uploadError = ((ErrorProgress)e.UserState).ErrorMessage;
                lblUploadFile.Content = uploadError;
            }
            else if (e.UserState is UploadProgress)
            {
                if (!wasSetToDefault)
                {
                    setGUItoDefault();
                    wasSetToDefault = true;
                }
                // Only UserState is read; the percent argument of ReportProgress is always 0 and
                // ignored.
                UploadProgress progress = (UploadProgress)e.UserState;
                progressBarFile.Value = (double)progress.FileProgress;
                progressBarTotal.Value = (double)progress.TotalProgress;
                lblPercentFile.Content = progress.FileProgress.ToString() + " %";
                lblPercentTotal.Content = progress.TotalProgress.ToString() + " %";
                lblUploadFile.Content = progress.filename;

            }
        }

        /// <summary>
        /// Runs after every run, whether it finished, failed or was stopped, so the bars always end
        /// filled and labelled 100 %.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //ui_thread
            progressBarFile.Value = progressBarFile.Maximum;
            progressBarTotal.Value = progressBarTotal.Maximum;
            lblUploadFile.Content = FTPResources.LabelUploadFile;
            lblPercentFile.Content = "100 %";
            lblPercentTotal.Content = "100 %";

            btnStartStopp.Content = FTPResources.StartUpload;

            // Lets the first progress report of the next run reset the marquee bars again.
            wasSetToDefault = false;

            if (uploadError != null)
            {
                System.Windows.MessageBox.Show(uploadError, FTPResources.FTPUpload_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                uploadError = null;
            }

            // The delay gives the user a moment to see the finished bars before the host is asked
            // to close.
            if (closeAfterUpload)
            {
              closeTimer.Start();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Checked again on tick, so clearing CloseAfterUpload during the delay stops the
            // close; stopping the timer first makes it fire only once per run either way.
            closeTimer.Stop();
            if (closeAfterUpload)
            {
                if (ButtonCloseClicked != null)
                    ButtonCloseClicked(this, e);
            }
        }

        /// <summary>
        /// The upload toggles before the host hears of the click, so the host sees the worker's new
        /// state.
        /// </summary>
        private void btnStartStopp_Click(object sender, EventArgs e)
        {
            StartStopUpload();
            if (ButtonStartStoppClicked != null)
                ButtonStartStoppClicked(sender, e);
        }

        /// <summary>
        /// Starts a run when the worker is idle and stops it when busy; the button text switches
        /// between Start and Stop to match.
        /// </summary>
        public void StartStopUpload()
        {
            // A running upload is stopped through StopThreads, so the run ends when the threads
            // stop and the poll loop exits; before the upload starts, DoWork reads
            // CancellationPending instead.
            if (worker.IsBusy)
            {
                if (_ftpAsyncClass != null)
                {
                    _ftpAsyncClass.StopThreads();
                }
                worker.CancelAsync();
                btnStartStopp.Content = FTPResources.StartUpload;
            }
            else
            {
                setProgressBarsToMarquee();
                worker.RunWorkerAsync();
                btnStartStopp.Content = FTPResources.StopUpload;
            }
        }

        /// <summary>
        /// Starts the upload, or stops it if one is running, then raises ButtonCloseClicked at once
        /// without waiting; the upload goes on in the background while the host reacts.
        /// </summary>
        public void UploadAndTriggerClose()
        {
            StartStopUpload();

            if (ButtonCloseClicked != null)
            {
                ButtonCloseClicked(this, new EventArgs());
            }
        }

        /// <summary>
        /// With no upload running the host is told to close at once. While running, the user must
        /// confirm; on No nothing changes. On Yes the run is stopped and the GUI reset before the
        /// host is told, and RunWorkerCompleted still follows later when the threads stop.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (worker.IsBusy)
            {
                if (System.Windows.MessageBox.Show(FTPResources.UploadStillRunning, FTPResources.Warning, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    if (_ftpAsyncClass != null)
                    {
                        _ftpAsyncClass.StopThreads();
                    }
                    worker.CancelAsync();
                    btnStartStopp.Content = FTPResources.StartUpload;
                    setGUItoDefault();
                    wasSetToDefault = false;

                    if (ButtonCloseClicked != null)
                        ButtonCloseClicked(sender, e);
                }
            }
            else
            {
                if (ButtonCloseClicked != null)
                    ButtonCloseClicked(sender, e);
            }
        }

        /// <summary>
        /// Called through the FTP object's upload event; ReportProgress passes the report to
        /// worker_ProgressChanged on the UI thread.
        /// </summary>
        private void progressUpload(UploadProgress uploadProgress)
        {
            worker.ReportProgress(0, uploadProgress);
        }

        /// <summary>
        /// Routes FTP error reports through the same ReportProgress channel, where they are
        /// recognised by their ErrorProgress type.
        /// </summary>
        private void ErrorMessage(ErrorProgress errorMessage)
        {
            worker.ReportProgress(0, errorMessage);
        }
    }
}
