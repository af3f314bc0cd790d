/*
 * Drives multi-threaded FTP transfers for one server configuration. It hands work lists to a
 * Logic.FTP instance and runs that instance's worker methods through the thread helpers inherited
 * from BaseFTPAsyncThreads. A public entry point assigns ListFiles or ListDeleteFiles, passes the
 * thread item lists and folder trees to _ftp, resets the progress values, and then calls a private
 * runner. Each runner works in phases and waits for every thread of one phase to end before
 * starting the next. Folders are created before files are uploaded, and files are deleted before
 * empty folders. NumThreads is lowered for each phase and restored afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System;

namespace FTP.Logic
{
    public class FTPAsyncClass : BaseFTPAsyncThreads
    {
        #region Properties
        /// <summary>
        /// Every worker method and list handed over below belongs to this single instance, so all
        /// threads of a phase run against the same object.
        /// </summary>
        private Logic.FTP _ftp;
        public Logic.FTP FTP
        {
            get { return _ftp; }
            set { _ftp = value; }
        }

        #endregion

        /// <summary>
        /// Sets both the thread count and the FTP connection limit from ftpsetting.NumThreads,
        /// keeping the two equal. This overload passes no work lists to the base constructor, so
        /// they come later through ListFiles or ListDeleteFiles.
        /// </summary>
        public FTPAsyncClass(FTPSetting ftpsetting)
        {
            _ftp = new Logic.FTP(ftpsetting.Servername, ftpsetting.Username, ftpsetting.Password, ftpsetting.Directories, ftpsetting.SSLTLSEncryption, ftpsetting.AutoDelete);
            NumThreads = ftpsetting.NumThreads;
            _ftp.ConnectionLimit = ftpsetting.NumThreads;
        }

        /// <summary>
        /// Same setup, but also hands the upload list and the auto-delete flag to the base
        /// constructor.
        /// </summary>
        public FTPAsyncClass(FTPSetting ftpsetting, List<string> listFiles) : base(listFiles, ftpsetting.AutoDelete)
        {
            _ftp = new Logic.FTP(ftpsetting.Servername, ftpsetting.Username, ftpsetting.Password, ftpsetting.Directories, ftpsetting.SSLTLSEncryption, ftpsetting.AutoDelete);
            NumThreads = ftpsetting.NumThreads;
            _ftp.ConnectionLimit = ftpsetting.NumThreads;
        }

        /// <summary>
        /// Same setup, but also passes a delete list to the base constructor.
        /// </summary>
        public FTPAsyncClass(FTPSetting ftpsetting, List<string> listFiles, List<string> delFiles) : base(listFiles, delFiles, ftpsetting.AutoDelete)
        {
            _ftp = new Logic.FTP(ftpsetting.Servername, ftpsetting.Username, ftpsetting.Password, ftpsetting.Directories, ftpsetting.SSLTLSEncryption, ftpsetting.AutoDelete);
            NumThreads = ftpsetting.NumThreads;
            _ftp.ConnectionLimit = ftpsetting.NumThreads;
        }

        /// <summary>
        /// Runs the upload in two phases, using the lists that uploadFiles or UploadAndDeleteFiles
        /// already stored on _ftp.
        /// </summary>
        private void uploadFilesFromList(string localDirPath, List<string> listFiles)
        {
            try {
                // The configured count is saved because each phase may lower NumThreads to its
                // item count.
                uint tempnumthreads = NumThreads;
                // Set before any thread starts; StopThreads clears it.
                _ftp.KeepThreadAliveFlag = true;

                #region create folders
                if (_folderTree.Count > 0)
                {
                    // Never starts more threads than there are folders: with NumThreads 8 and 3
                    // folders, 3 threads run.
                    if (NumThreads     > _folderTree.Count)
                    {
                        NumThreads = (uint)_folderTree.Count;
                    }
                    CreateThreads(_ftp.CreateFolders);
                    StartThreads();

                    // Blocks until every folder thread has ended, so no upload starts before the
                    // folders have been processed.
                    do
                    { }
                    while (ThreadsAreAlive);
                }
                #endregion

                NumThreads = tempnumthreads;

                #region uploadFiles
                if (_listThreadItems.Count > 0)
                {
                    if (NumThreads     > _listThreadItems.Count)
                    {
                        NumThreads = (uint)_listThreadItems.Count;
                    }
                    CreateThreads(_ftp.UploadFiles);
                    StartThreads();

                    // Restored right after the threads start, so the next run begins from the
                    // configured count.
                    NumThreads = tempnumthreads;

                    do
                    { }
                    while (ThreadsAreAlive);

                    // Connections are closed only after all upload threads have ended.
                    _ftp.CloseConnections();
                }
                #endregion
            }
            catch (Exception ex) {
                // On failure the connections are closed and the keep-alive flag is cleared before
                // the exception is rethrown to the caller.
                Console.WriteLine("Thread uploadFilesFromList: " + ex.Message);
                _ftp.CloseConnections();
                StopThreads();
                throw;
            }
        }

        /// <summary>
        /// Does nothing when the list is null or empty. Otherwise it clears the results of any
        /// earlier run, points _ftp at the thread items and folder tree held after assigning
        /// ListFiles, and zeroes the shared progress values before uploading.
        /// </summary>
        public override void uploadFiles(string localDirPath, List<string> listFiles)
        {
            ListFiles = listFiles;
            if (_listFiles != null && _listFiles.Count > 0)
            {
                _ftp.ListDeletedItems.Clear();
                _ftp.ListUploadedItems.Clear();
                _ftp.LocalDirPath = localDirPath;
                _ftp.ProgressIntervall = 95;
                _ftp.ListThreadItems = _listThreadItems;
                _ftp.FolderTree = _folderTree;
                _ftp.calculationsForTotalProgress();
                FTPGlobalVar.FilesTotalProgress = 0.0;
                FTPGlobalVar.UploadDone = 0;

                uploadFilesFromList(localDirPath, listFiles);
            }
        }

        /// <summary>
        /// Leaves the FTPGlobalVar progress values untouched. FolderDeleteTree is handed over only
        /// when empty folders are to be removed.
        /// </summary>
        public override void deleteFiles(string localDirPath, List<string> listDelFiles, bool deleteEmptyFolders)
        {
            ListDeleteFiles = listDelFiles;
            if (ListDeleteFiles != null && ListDeleteFiles.Count > 0)
            {
                _ftp.ListDeletedItems.Clear();
                _ftp.LocalDirPath = localDirPath;
                _ftp.ListDeleteThreadItems = _listDeleteThreadItems;
                if (deleteEmptyFolders) { _ftp.FolderDeleteTree = _folderDeleteTree; }
                _ftp.calculationsForTotalProgress();
                deleteFilesFromList(localDirPath, listDelFiles, deleteEmptyFolders);
            }
        }

        /// <summary>
        /// Assigns both lists up front and configures _ftp for both jobs, then uploads before
        /// deleting. Either step is skipped when its list is null or empty.
        /// </summary>
        public override void UploadAndDeleteFiles(string localDirPath, List<string> listFiles, List<string> listDelFiles, bool deleteEmptyFolders)
        {
            ListFiles = listFiles;
            ListDeleteFiles = listDelFiles;
            try
            {
                _ftp.ListDeletedItems.Clear();
                _ftp.ListUploadedItems.Clear();
                _ftp.LocalDirPath = localDirPath;
                _ftp.ProgressIntervall = 95;
                _ftp.ListThreadItems = _listThreadItems;
                _ftp.FolderTree = _folderTree;
                _ftp.ListDeleteThreadItems = _listDeleteThreadItems;
                if (deleteEmptyFolders) { _ftp.FolderDeleteTree = _folderDeleteTree; }
                _ftp.calculationsForTotalProgress();
                FTPGlobalVar.FilesTotalProgress = 0.0;
                FTPGlobalVar.UploadDone = 0;

                if (ListFiles != null && ListFiles.Count > 0)
                {
                    uploadFilesFromList(localDirPath, listFiles);
                }

                // Waits so that no upload thread is still running when deletion starts.
                do
                { }
                while (ThreadsAreAlive);

                if (ListDeleteFiles != null && ListDeleteFiles.Count > 0)
                {
                    deleteFilesFromList(localDirPath, listDelFiles, deleteEmptyFolders);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Thread uploadFilesFromList: " + ex.Message);
                StopThreads();
                throw;
            }
        }

        /// <summary>
        /// Deletes files first and waits for them, so folders are removed only after their files
        /// are handled.
        /// </summary>
        private void deleteFilesFromList(string localDirPath, List<string> listDelFiles, bool deleteEmptyFolders)
        {
            try { 
                uint tempnumthreads = NumThreads;
                _ftp.KeepThreadAliveFlag = true;

                #region deleteFiles
                if (_listDeleteThreadItems.Count > 0)
                {
                    if (NumThreads     > _listDeleteThreadItems.Count)
                    {
                        NumThreads = (uint)_listDeleteThreadItems.Count;
                    }
                    CreateThreads(_ftp.DeleteFiles);
                    StartThreads();

                    do
                    { }
                    while (ThreadsAreAlive);
                }
                #endregion
                #region deleteFolders
                // Folder deletion runs only when requested and the tree is non-empty. NumThreads
                // is reset first because the file phase may have lowered it.
                if (deleteEmptyFolders && _folderDeleteTree.Count > 0)
                {
                    NumThreads = tempnumthreads;
                    if (NumThreads     > _folderDeleteTree.Count)
                    {
                        NumThreads = (uint)_folderDeleteTree.Count;
                    }
                    CreateThreads(_ftp.DeleteFolders);
                    StartThreads();
                }
                #endregion

                NumThreads = tempnumthreads;

                // This wait covers the folder threads started above; the file threads have already
                // ended by this point.
                do
                { }
                while (ThreadsAreAlive);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Thread deleteFilesFromList: " + ex.Message);
                StopThreads();
                throw;
            }
        }

        /// <summary>
        /// Only clears the flag set at the start of each run; it does not wait for threads to end.
        /// </summary>
        public override void StopThreads()
        {
            _ftp.KeepThreadAliveFlag = false;
        }
    }

}
