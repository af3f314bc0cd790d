/*
 * A WinForms control that uploads one local file or a whole folder to an FTP server on a
 * BackgroundWorker and shows file and total progress. StartStopUpload starts the worker, whose
 * DoWork runs runUpload. runUpload checks the connection, builds the list of files, hands it to
 * FTPAsyncClass and polls until its threads end. Progress and error callbacks from those threads
 * go through worker.ReportProgress to worker_ProgressChanged, which updates the bars and labels.
 * When the run ends, the bars are filled, any collected error is shown, and with CloseAfterUpload
 * a timer raises ButtonCloseClicked after a short delay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FTP.Logic;
using FTP.Resources;

namespace FTP.Controls {
    /// <summary>
    /// Hosts can hide the total row and the buttons through the properties below, and react to the
    /// two public events.
    /// </summary>
    public class UsrCntrUploadProgress : UserControl {
        /// <summary>
        /// Runs runUpload off the calling thread; both constructors enable progress reporting and
        /// cancellation, which ReportProgress and CancelAsync below need.
        /// </summary>
        private BackgroundWorker worker = null;

        /// <summary>
        /// Created anew by each run in runUpload and null before the first run, so Stop and Close
        /// check it before calling StopThreads.
        /// </summary>
        FTPAsyncClass _ftpAsyncClass;

        /// <summary>
        /// Delays the automatic close after a run: 2000 ms with the parameterless constructor, 1500
        /// ms with the other one.
        /// </summary>
        private System.Windows.Forms.Timer closeTimer;

        /// <summary>
        /// False until the first UploadProgress report of a run switches the bars from marquee back
        /// to continuous; cleared again when a run ends or Close stops it.
        /// </summary>
        private bool wasSetToDefault;

        /// <summary>
        /// The last error the upload threads reported in the current run, or null; shown in a
        /// message box when the run ends.
        /// </summary>
        private string uploadError;

        /// <summary>
        /// True when the last run ended with every file of its list uploaded.
        /// </summary>
        public bool Uploaded { get; private set; }

        private FTPSetting ftpSetting;
        public FTPSetting FTPSetting {
            get { return ftpSetting; }
            set { ftpSetting = value; }
        }

        /// <summary>
        /// If this names an existing file, only that file is uploaded; if it names a directory, all
        /// files from Sync.CreateFileListWithoutPath are uploaded; otherwise a not-found message is
        /// shown.
        /// </summary>
        private string localFilePath;
        public string LocalFilePath {
            get { return localFilePath; }
            set { localFilePath = value; }
        }

        private bool showTotalProgress;
        public bool ShowTotalProgress {
            get { return showTotalProgress; }
            // Shows or hides the whole total row: its label, percent label and bar together.
            set {
                showTotalProgress = value;
                lblPercentTotal.Visible = showTotalProgress;
                lblUploadTotal.Visible = showTotalProgress;
                progressBarTotal.Visible = showTotalProgress;
            }
        }

        private bool buttonCloseVisible;
        public bool ButtonCloseVisible {
            get { return buttonCloseVisible; }
            set {
                buttonCloseVisible = value;
                btnClose.Visible = buttonCloseVisible;
            }
        }


        private bool buttonStartStopVisible;
        public bool ButtonStartStopVisible {
            get { return buttonStartStopVisible; }
            set {
                buttonStartStopVisible = value;
                btnStartStopp.Visible = buttonStartStopVisible;
            }
        }

        private bool autoStart;
        public bool AutoStart {
            get { return autoStart; }
            set {
                autoStart = value;
            }
        }

        /// <summary>
        /// When true, worker_RunWorkerCompleted starts closeTimer, and timer_Tick raises
        /// ButtonCloseClicked if it is still true.
        /// </summary>
        private bool closeAfterUpload;
        public bool CloseAfterUpload {
            get { return closeAfterUpload; }
            set {
                closeAfterUpload = value;
            }
        }

        /// <summary>
        /// Leaves FTPSetting and LocalFilePath null; both must be set through the properties before
        /// StartStopUpload.
        /// </summary>
        public UsrCntrUploadProgress() {
            InitializeComponent();

            wasSetToDefault = false;

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            closeTimer = new System.Windows.Forms.Timer();
            closeTimer.Interval = 2000;
            closeTimer.Tick += new System.EventHandler(timer_Tick);
        }

        public UsrCntrUploadProgress(FTPSetting ftpset, string filePath) {
            InitializeComponent();

            ftpSetting = ftpset;

            // filePath is either absolute path or relative, which means a subpath 
            localFilePath = filePath;

            wasSetToDefault = false;

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            closeTimer = new System.Windows.Forms.Timer();
            closeTimer.Interval = 1500;
            closeTimer.Tick += new System.EventHandler(timer_Tick);
        }
        /// <summary>
        /// Runs on the worker thread. Uploaded becomes true only if the FTP threads end with as
        /// many uploaded items as files were queued; a failed connection check, a missing path or
        /// any exception leaves it false and shows a message box.
        /// </summary>
        private void runUpload() {
            Uploaded = false;
            try {
                string error = "";

                // CheckConnection fills error, which the negative branch below shows in brackets.
                if (ftpSetting.CheckConnection(out error)) {
                    if (File.Exists(localFilePath)) {
                        List<string> lstFilesToUpload = new List<string>(1);
                        // Only the file name with a leading backslash goes into the list; the
                        // folder becomes the base path, e.g. C:\data\a.txt gives base C:\data\ and
                        // item \a.txt.
                        lstFilesToUpload.Add(@"\" + Path.GetFileName(localFilePath));

                        _ftpAsyncClass = new FTPAsyncClass(ftpSetting, lstFilesToUpload);
                        _ftpAsyncClass.FTP.NotifyUploadProgress += new FTP.Logic.FTP.delNotifyUploadProgress(progressUpload);
                        _ftpAsyncClass.FTP.NotifyErrorMessage += new FTP.Logic.FTP.delNotifyError(ErrorMessage);

                        // A Stop clicked during the connection check cancels the run before it starts.
                        if (!worker.CancellationPending) {
                            _ftpAsyncClass.uploadFiles(Path.GetDirectoryName(localFilePath) + "\\", lstFilesToUpload);
                        }
                        // Warten, damit die Threads ihre Arbeit fertig erledigen
                        while (_ftpAsyncClass.ThreadsAreAlive) {
                            // Polling every 300 ms keeps DoWork, and so RunWorkerCompleted, from
                            // ending before the upload threads; after a Stop it still waits until
                            // ThreadsAreAlive is false.
                            Thread.Sleep(300);

                        }
                        // Compares counts only: 3 of 3 uploaded gives true, 2 of 3 gives false.
                        Uploaded = _ftpAsyncClass.FTP.ListUploadedItems.Count == lstFilesToUpload.Count;
                    } else if (Directory.Exists(localFilePath)) {
                        // Neue FTP-Klasse erstellen. Diese wird spaeter dann nur zum Anzeigen der Komponenten verwendet. 
                        _ftpAsyncClass = new FTPAsyncClass(ftpSetting);
                        _ftpAsyncClass.FTP.NotifyUploadProgress += new FTP.Logic.FTP.delNotifyUploadProgress(progressUpload);
                        _ftpAsyncClass.FTP.NotifyErrorMessage += new FTP.Logic.FTP.delNotifyError(ErrorMessage);
                        // Anstatt eine Datei fuer den Upload zu verwenden, wird der gesamte Inhalt des Ordners fuer den Upload verwendet. 
                        List<string> lstAllFilesRec = Sync.CreateFileListWithoutPath(localFilePath);

                        // Upload starten, unless Stop was clicked during the check or the listing
                        if (!worker.CancellationPending) {
                            // Here the folder itself is the base path and the list holds paths
                            // without it.
                            _ftpAsyncClass.uploadFiles(localFilePath, lstAllFilesRec);
                        }
                        // Warten, damit die Threads ihre Arbeit fertig erledigen
                        while (_ftpAsyncClass.ThreadsAreAlive) {
                            Thread.Sleep(300);
                        }
                        Uploaded = _ftpAsyncClass.FTP.ListUploadedItems.Count == lstAllFilesRec.Count;
                    }
                    else {
                        error = FTPResources.FileFolderDontExists;
                        MessageBox.Show(error, FTPResources.FTPUpload_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                } else {
                    MessageBox.Show(FTPResources.ConnectionTestNegative1 + "\n" +
                            FTPResources.ConnectionTestNegative2 + "\n[" + error + "]", FTPResources.ConnectionTest, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, FTPResources.FTPUpload_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Bars back to continuous at 0 and labels to their start texts; used at the first progress
        /// report of a run and when Close stops a run.
        /// </summary>
        private void setGUItoDefault() {
            progressBarFile.Style = ProgressBarStyle.Continuous;
            progressBarFile.Value = 0;
            progressBarFile.MarqueeAnimationSpeed = 0;

            progressBarTotal.Style = ProgressBarStyle.Continuous;
            progressBarTotal.Value = 0;

            lblUploadFile.Text = FTPResources.LabelUploadFile;
            lblPercentFile.Text = "0 %";
            lblPercentTotal.Text = "0 %";
        }

        /// <summary>
        /// Marquee covers the connection check and file listing, before any percentage exists.
        /// </summary>
        private void setProgressBarsToMarquee() {
            progressBarFile.Value = 0;
            progressBarFile.Style = ProgressBarStyle.Marquee;
            progressBarFile.MarqueeAnimationSpeed = 30;
            progressBarFile.Step = 50;

            progressBarTotal.Value = 0;
            progressBarTotal.Style = ProgressBarStyle.Marquee;
            progressBarTotal.MarqueeAnimationSpeed = 30;
            progressBarTotal.Step = 50;
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e) {
            runUpload();
        }

        /// <summary>
        /// Raised by the worker from ReportProgress calls; the percentage argument is always 0
        /// here, only UserState is read.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // Error reports also come through ReportProgress; the label shows the last one, and it
            // is kept for the message at the end of the run.
            if(e.UserState is ErrorProgress) {
                uploadError = ((ErrorProgress) e.UserState).ErrorMessage;
                lblUploadFile.Text = uploadError;
            } else if(e.UserState is UploadProgress) {
                if(!wasSetToDefault) {
                    setGUItoDefault();
                    wasSetToDefault = true;
                }

                UploadProgress up = (UploadProgress) e.UserState;
                // Values go straight into ProgressBar.Value, which throws if they fall outside the
                // bar's Minimum–Maximum range.
                progressBarFile.Value = up.FileProgress;
                progressBarTotal.Value = up.TotalProgress;
                
                lblPercentFile.Text = up.FileProgress.ToString() + " %";
                lblPercentTotal.Text = up.TotalProgress.ToString() + " %";
                lblUploadFile.Text = up.filename;
            }
        }
        /// <summary>
        /// Runs after every run, finished or cancelled, so bars and labels show 100 % either way;
        /// Uploaded tells the real outcome.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            progressBarFile.Value = progressBarFile.Maximum;
            progressBarTotal.Value = progressBarTotal.Maximum;

            lblUploadFile.Text = FTPResources.LabelUploadFile;
            lblPercentFile.Text = "100 %";
            lblPercentTotal.Text = "100 %";

            btnStartStopp.Text = FTPResources.StartUpload;

            wasSetToDefault = false;

            // Shows only the last error of the run, then clears it so the next run starts clean.
            if(uploadError != null) {
                MessageBox.Show(uploadError, FTPResources.FTPUpload_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                uploadError = null;
            }

            if(closeAfterUpload) {
                closeTimer.Start();
            }
        }
        private void timer_Tick(object sender, EventArgs e) {
            // The timer fires once per run; closeAfterUpload is checked again because it may have
            // been cleared while the timer was running.
            closeTimer.Stop();
            if(closeAfterUpload) {
                if(ButtonCloseClicked != null) {
                    ButtonCloseClicked(this, e);
                }
            }
        }

        /// <summary>
        /// Event Handler, wenn der startStopp-Button geklickt wird. 
        /// </summary>
        private void btnStartStopp_Click(object sender, EventArgs e) {
            // The host's ButtonStartStoppClicked is raised after the toggle, so it sees the new
            // button text.
            StartStopUpload();

            if(ButtonStartStoppClicked != null) {
                ButtonStartStoppClicked(sender, e);
            }
        }

        /// <summary>
        /// Toggles by worker.IsBusy: when busy it stops the FTP threads and requests cancellation,
        /// which runUpload only checks before calling uploadFiles; when idle it shows marquee bars
        /// and starts the worker. The IsBusy check also keeps RunWorkerAsync from being called
        /// while a run is active, which would throw.
        /// </summary>
        public void StartStopUpload() {
            if(worker.IsBusy) {
                if(_ftpAsyncClass != null) {
                    _ftpAsyncClass.StopThreads();
                }

                worker.CancelAsync();

                // Set at once for feedback; worker_RunWorkerCompleted sets the same text again
                // when the run has ended.
                btnStartStopp.Text = FTPResources.StartUpload;
            } else {

                setProgressBarsToMarquee();

                worker.RunWorkerAsync();

                btnStartStopp.Text = FTPResources.StopUpload;
            }
        }

        /// <summary>
        /// Raises ButtonCloseClicked right after starting, or stopping if a run is busy, without
        /// waiting for the run to finish.
        /// </summary>
        public void UploadAndTriggerClose() {
            StartStopUpload();
            if(ButtonCloseClicked != null) {
                ButtonCloseClicked(this, new EventArgs());
            }
        }

        public event System.EventHandler ButtonCloseClicked;
        public event System.EventHandler ButtonStartStoppClicked;

        /// <summary>
        /// While a run is busy, closing needs a Yes in the warning dialog; on No nothing changes
        /// and no event is raised.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) {
            if(worker.IsBusy) {
                // Dialog Stop current Operation 
                if(MessageBox.Show(FTPResources.UploadStillRunning,
                    FTPResources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {

                    if(_ftpAsyncClass != null) {
                        _ftpAsyncClass.StopThreads();
                    }
                    worker.CancelAsync();
                    btnStartStopp.Text = FTPResources.StartUpload;
                    // Resets the display at once, since the worker only completes after the FTP
                    // threads end.
                    setGUItoDefault();
                    wasSetToDefault = false;

                    // Event weiterleiten
                    if(ButtonCloseClicked != null) {
                        ButtonCloseClicked(sender, e);
                    }
                }
            } else {
                // Event weiterleiten
                if(ButtonCloseClicked != null) {
                    ButtonCloseClicked(sender, e);
                }
            }
        }

        /// <summary>
        /// Called from the FTP upload threads; ReportProgress hands the data to
        /// worker_ProgressChanged instead of touching controls from those threads.
        /// </summary>
        private void progressUpload(UploadProgress uploadProgress) {
            worker.ReportProgress(0, uploadProgress);
        }

        private void ErrorMessage(ErrorProgress errorMessage) {
            worker.ReportProgress(0, errorMessage);
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsrCntrUploadProgress));
            this.lblPercentTotal = new System.Windows.Forms.Label();
            this.lblPercentFile = new System.Windows.Forms.Label();
            this.progressBarTotal = new System.Windows.Forms.ProgressBar();
            this.lblUploadTotal = new System.Windows.Forms.Label();
            this.progressBarFile = new System.Windows.Forms.ProgressBar();
            this.lblUploadFile = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnStartStopp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPercentTotal
            // 
            resources.ApplyResources(this.lblPercentTotal, "lblPercentTotal");
            this.lblPercentTotal.Name = "lblPercentTotal";
            // 
            // lblPercentFile
            // 
            resources.ApplyResources(this.lblPercentFile, "lblPercentFile");
            this.lblPercentFile.Name = "lblPercentFile";
            // 
            // progressBarTotal
            // 
            resources.ApplyResources(this.progressBarTotal, "progressBarTotal");
            this.progressBarTotal.Name = "progressBarTotal";
            this.progressBarTotal.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // lblUploadTotal
            // 
            resources.ApplyResources(this.lblUploadTotal, "lblUploadTotal");
            this.lblUploadTotal.Name = "lblUploadTotal";
            // 
            // progressBarFile
            // 
            resources.ApplyResources(this.progressBarFile, "progressBarFile");
            this.progressBarFile.MarqueeAnimationSpeed = 30;
            this.progressBarFile.Name = "progressBarFile";
            this.progressBarFile.Step = 50;
            this.progressBarFile.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarFile.UseWaitCursor = true;
            // 
            // lblUploadFile
            // 
            resources.ApplyResources(this.lblUploadFile, "lblUploadFile");
            this.lblUploadFile.Name = "lblUploadFile";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnStartStopp
            // 
            resources.ApplyResources(this.btnStartStopp, "btnStartStopp");
            this.btnStartStopp.Name = "btnStartStopp";
            this.btnStartStopp.UseVisualStyleBackColor = true;
            this.btnStartStopp.Click += new System.EventHandler(this.btnStartStopp_Click);
            // 
            // UsrCntrUploadProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnStartStopp);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblPercentTotal);
            this.Controls.Add(this.lblPercentFile);
            this.Controls.Add(this.progressBarTotal);
            this.Controls.Add(this.lblUploadTotal);
            this.Controls.Add(this.progressBarFile);
            this.Controls.Add(this.lblUploadFile);
            this.Name = "UsrCntrUploadProgress";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Label lblPercentTotal;
        private Label lblPercentFile;
        private ProgressBar progressBarTotal;
        private Label lblUploadTotal;
        private ProgressBar progressBarFile;
        private Label lblUploadFile;
        private Button btnClose;
        private Button btnStartStopp;
    }
}
