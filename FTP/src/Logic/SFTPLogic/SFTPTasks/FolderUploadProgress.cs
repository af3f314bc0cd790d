/*
 * Per-file status for folder uploads. Message names the remote target, and Progress and
 * MaxProgress, set by UploadDirectoryTask, give the file index and the total; MaxProgress starts
 * at 100.
 */
using System;

namespace FTP.Logic.SFTPLogic.SFTPTasks
{
    public class FolderUploadProgress
    {
        private int _progress;
        private int _maxProgress = 100;
        private string _message = "";
        public int Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }
        public int MaxProgress
        {
            get { return _maxProgress; }
            set { _maxProgress = value; }
        }
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
