/*
 * Background job that uploads the contents of LocalDir into TargetDir, without creating a folder
 * for LocalDir itself, and reports progress at two levels. Before uploading, it counts every file
 * under LocalDir recursively. Each FolderProgressChanged event is then stamped with that total and
 * a running file index and reported with percentage -1. FileProgressChanged events pass on the
 * current file's own percentage.
 */
using FTP.Logic.SFTPLogic;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace FTP.Logic.SFTPLogic.SFTPTasks
{
    public class UploadDirectoryTask : BaseBackgroundTask
    {
        public string LocalDir
        {
            get;
            set;
        }

        public string TargetDir
        {
            get;
            set;
        }

        public int FileCount
        {
            get;
            set;
        }

        public int CurrentFileCount
        {
            get;
            set;
        }

        public UploadDirectoryTask(bool reportProgress, bool supportsCancellation)
            : base(reportProgress, supportsCancellation)
        {
            LocalDir = string.Empty;
            TargetDir = string.Empty;
            FileCount = 0;
            CurrentFileCount = 0;
        }
        private int GetFileCount()
        {
            // Counts files in all subfolders with the pattern '*'.
            return Directory.GetFiles(LocalDir, "*", System.IO.SearchOption.AllDirectories).Length;
        }

        protected override void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        protected override void BaseBackgroundTask_DoWork(object sender, DoWorkEventArgs e)
        {
            FileCount = GetFileCount();
            SFTPConnector connector = GetConnector();

            ReportProgress(0, "Starting upload of directory - " + LocalDir);

            connector.FolderProgressChanged += Connector_FolderProgressChanged;

            connector.FileProgressChanged += Connector_FileProgressChanged;

            connector.Connect();
            // false: files land directly in TargetDir, with LocalDir's subfolders recreated below
            // it.
            connector.UploadDirectory(TargetDir, LocalDir, false);


        }

        private void Connector_FileProgressChanged(object sender, FileProgress progress)
        {
            ReportProgress(progress.CurrentPercentage, progress);
        }

        private void Connector_FolderProgressChanged(object sender, FolderUploadProgress progress)
        {
            // The index is set before the increment, so with 3 files the events carry 0, 1 and 2
            // of 3.
            progress.MaxProgress = FileCount;
            progress.Progress = CurrentFileCount;
            CurrentFileCount++;

            // The value -1 marks a folder-level report; listeners tell it apart from file
            // percentages by that value and by the type of the user state.
            ReportProgress(-1, progress);
        }
    }
}
