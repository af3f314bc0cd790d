/*
 * Wraps one SSH.NET SftpClient, built from an FTPSetting, to browse, transfer, create and delete
 * remote files and folders. Most public operations first call Connect, which opens the session
 * only when it is closed, so callers need not connect beforehand. The session stays open until
 * Disconnect or CheckFTPConnection closes it. Transfers block the caller while they poll the
 * library's asynchronous calls every 300 ms and raise FileProgressChanged with a percentage.
 * UploadRecursiveDirectory also raises FolderProgressChanged once before each file. ReadDirectory,
 * UploadFile and CheckFTPConnection change the client's working directory, and later relative
 * paths and GetCurrentDir depend on it.
 */
using Renci.SshNet;
using Renci.SshNet.Common;
using Renci.SshNet.Sftp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using FTP.Logic.SFTPLogic.SFTPTasks;

namespace FTP.Logic.SFTPLogic
{
    public class SFTPConnector
    {
        public delegate void UploadFileProgressEvent(object sender, FileProgress progress);
        public delegate void UploadFolderProgressEvent(object sender, FolderUploadProgress progress);

        public event UploadFolderProgressEvent FolderProgressChanged;
        /// <summary>
        /// Each transfer creates one FileProgress and passes that same instance again on every
        /// poll, so a handler that keeps the object sees later values.
        /// </summary>
        public event UploadFileProgressEvent FileProgressChanged;
       
        private FTPSetting _ftpsetting;
        /// <summary>
        /// Created once and reused by every method. Its working directory and BufferSize are state
        /// that all calls share.
        /// </summary>
        private SftpClient _client;
        public SFTPConnector(FTPSetting ftpsetting)
        {
            _ftpsetting = ftpsetting;
            // Only builds the client from host, port, user and password. No network connection is
            // made until Connect runs.
            _client = new SftpClient(_ftpsetting.ServernameWithoutPort,
                                     _ftpsetting.Port,
                                     _ftpsetting.Username,
                                     _ftpsetting.Password);
        }

        public void Connect()
        {
            // Calling this again is harmless, because an open session is left as it is. The many
            // methods that call it first therefore never reconnect a live session.
            if (!_client.IsConnected)
                _client.Connect();
        }

        public IEnumerable<SftpFile> ReadDirectory(string folder)
        {
            if (!_client.IsConnected)
            {
                Connect();
            }
            string targetDir = folder;
            // A path not starting with '/' is taken relative to the current working directory. For
            // example, working directory '/home/u' and folder 'docs' give '/home/u/docs'.
            if (!folder.StartsWith("/"))
            {
                targetDir = _client.WorkingDirectory + "/" + folder;
            }
            // The new working directory stays after the call, so later relative paths and
            // GetCurrentDir reflect the last folder listed.
            _client.ChangeDirectory(targetDir);
            // The '.' and '..' entries are dropped, and the rest is sorted by name with the
            // default string comparer.
            return _client.ListDirectory(".").Where(x => x.Name != "." && x.Name != "..").OrderBy(x => x.Name);
        }

        public IEnumerable<SftpFile> GetFolders(IEnumerable<SftpFile> entries, bool showHidden)
        {
            // Symbolic links count as folders here, whatever they point to. GetFiles excludes
            // them, so a link appears only in this list.
            var items = entries.Where(x => x.IsDirectory || x.IsSymbolicLink);
            if (!showHidden)
                items = FilterHidden(items);

            return items;
        }

 

        public bool CheckFTPConnection(out string errormessage)
        {
            errormessage = "";
            try
            {
                // The folder check runs only when no session was open. With a session already
                // open, nothing is tested, the method returns true and that session is closed.
                if (!_client.IsConnected)
                {
                    Connect();
                    // The Directories value of the setting must exist and be enterable, or the
                    // test fails with the library's message.
                    _client.ChangeDirectory(_ftpsetting.Directories);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Fehler beim Test der sFTP-Verbindung: " + ex.Message);
                errormessage = ex.Message;
                // A session that connected but could not change to the folder is closed as well.
                if (_client.IsConnected)
                    Disconnect();
                return false;
            }
            // A successful test also ends disconnected, so the next operation reconnects through
            // Connect.
            Disconnect();
            return true;
        }

        public bool IsDirectory(SftpFile file)
        {
            bool ret = false;

            // A symbolic link counts as a directory without the link being followed.
            if (file.IsDirectory || file.IsSymbolicLink)
            {
                ret = true;
            }

            return ret;
        }

        public bool IsDirectory(string remoteDirPath)
        {
            Connect();
            // Any failure, including a path that does not exist, is logged and turned into false
            // instead of an exception.
            try
            {
                SftpFile file = _client.Get(remoteDirPath);
                return IsDirectory(file);
            }
            catch (Exception ex)
            {
                Console.WriteLine("IsDirectory:" + ex.Message);
                return false;
            }

        }

        public bool IsFile(SftpFile file)
        {
            bool ret = false;

            // Only regular files give true; directories and links give false.
            if (file.IsRegularFile)
            {
                ret = true;
            }

            return ret;
        }

        public bool IsFile(string remoteFilePath)
        {
            Connect();
            try
            {
                SftpFile file = _client.Get(remoteFilePath);
                return IsFile(file);
            }
            catch (Exception ex)
            {
                Console.WriteLine("IsFile:" + ex.Message);
                return false;
            }

        }

        public IEnumerable<SftpFile> GetFiles(IEnumerable<SftpFile> entries, bool showHidden)
        {
            var items = entries.Where(x => x.IsRegularFile && !x.IsSymbolicLink);
            if (!showHidden)
                items = FilterHidden(items);

            return items;
        }
        public void UploadFile(string remoteFilePath, string localFilePath)
        {
            Connect();
            // The first argument is used as the target folder: the client changes into it, and the
            // file is written there under its local name. For example, ('/in', 'C:\x\a.txt')
            // creates '/in/a.txt'.
            _client.ChangeDirectory(remoteFilePath);
         
            // A 32 KiB buffer is set on the shared client, so it also applies to later calls.
            _client.BufferSize = 32 * 1024;
            UploadFileAsync(localFilePath);
        }

        /// <summary>
        /// Blocks the calling thread until the upload ends, despite the Begin/End pair, and polls
        /// every 300 ms to report progress.
        /// </summary>
        private void UploadFileAsync(string localFilePath)
        {

            long fileSize = new FileInfo(localFilePath).Length;
            FileProgress fp = new FileProgress();

            using (var fileStream = new System.IO.FileStream(localFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {

                // The stream stays open for the whole transfer because the using block only ends
                // after EndUploadFile.
                var result = (SftpUploadAsyncResult)_client.BeginUploadFile(fileStream, Path.GetFileName(localFilePath));
              
                // If the upload completes before the first check, no progress event is raised.
                // Otherwise one event follows each sleep, including the sleep in which the upload
                // finished.
                while (!result.IsCompleted)
                {
                    Thread.Sleep(300);

                    // Worked example: 1,000,000 bytes with 333,333 sent gives 0.333333; times 100
                    // and rounded by Convert.ToInt32 this gives 33. An empty file reports 100
                    // instead of dividing by zero.
                    double progPart = fileSize > 0 ? ((double)result.UploadedBytes / (double)fileSize) : 1;
                    int perc = Convert.ToInt32(progPart * 100);

                    fp.CurrentPercentage = perc;


                    FileProgressChanged?.Invoke(this, fp);

                }

                // Completes the asynchronous operation; an error from the upload is thrown to the
                // caller here.
                _client.EndUploadFile(result);
            }
        }

        public void DownloadFile(string remoteFilePath, string localFilePath)
        {
            Connect();
            // Unlike UploadFile, this does not change the working directory, so a relative remote
            // path resolves against the current one.
            _client.BufferSize = 32 * 1024;
            DownloadFileAsync(remoteFilePath, localFilePath);
        }

        /// <summary>
        /// Returns the last segment of a '/' path and ignores one trailing slash. For example,
        /// '/home/u/docs/' becomes '/home/u/docs' and then 'docs'. A name with no slash, such as
        /// 'docs', comes back unchanged, because LastIndexOf gives -1 and nothing is removed.
        /// </summary>
        private string getFolderNameFromRelativPath(string relativPath)
        {
            string ret = relativPath;
            int pos = ret.LastIndexOf("/");
            if (pos == ret.Length - 1)
            {
                ret = ret.Remove(ret.Length - 1, 1);
            }
            pos = ret.LastIndexOf("/");
            ret = ret.Remove(0, pos + 1);

            return ret;
        }

        public void DownloadDirectory(string remoteDirPath, string localDirPath, bool createRootDir)
        {
            Connect();

            if (createRootDir)
            {
                // With createRootDir, the remote folder's own name becomes a new local subfolder.
                // For example, '/data/logs' into 'C:\out' writes to 'C:\out\logs';
                // Directory.CreateDirectory does nothing if that folder already exists.
                string folderName = getFolderNameFromRelativPath(remoteDirPath);

                localDirPath = localDirPath + "\\" + folderName;
                Directory.CreateDirectory(localDirPath);
            }


            try
            {

                List<SftpFile> files = _client.ListDirectory(remoteDirPath).ToList<SftpFile>();
                if (files != null && files.Count > 0)
                {
                    foreach (SftpFile fl in files)
                    {
                        if (fl.Name != "." && fl.Name != "..")
                        {
                            string entry = remoteDirPath + "/" + fl.Name;
                            string nextEntry = "";
                            // Subfolders recurse with createRootDir true, so each level creates
                            // its own local folder under the current one. Entries that are neither
                            // a directory nor a regular file, such as links, are skipped.
                            if (fl.IsDirectory)
                            {
                                nextEntry = localDirPath;
                                DownloadDirectory(entry, nextEntry, true);
                            }
                            else if (fl.IsRegularFile)
                            {
                                nextEntry = localDirPath + "\\" + fl.Name;
                                DownloadFile(entry, nextEntry);
                            }

                        }
                    }
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine("DownloadDirectory:" + ex.Message);

                // Every recursion level logs and rethrows, so one failure stops the whole download
                // and is logged once per level it passes through.
                throw;
            }
        }

        private void DownloadFileAsync(string remoteFilePath, string localFilePath)
        {

            FileProgress fp = new FileProgress();
            // The size is read before the transfer so percentages can be computed. A missing
            // remote file throws here, before any local file is created.
            long fileSize = _client.Get(remoteFilePath).Length;
            // FileMode.Create overwrites an existing local file of that name.
            using (FileStream fs = new FileStream(localFilePath, FileMode.Create))
            {
                var result = (SftpDownloadAsyncResult)_client.BeginDownloadFile(remoteFilePath, fs);
                while (!result.IsCompleted)
                {

                    Thread.Sleep(300);

                    double progPart = fileSize > 0 ? ((double)result.DownloadedBytes / (double)fileSize) : 1;
                    int perc = Convert.ToInt32(progPart * 100);

                    fp.CurrentPercentage = perc;

                    FileProgressChanged?.Invoke(this, fp);

                }

                _client.EndDownloadFile(result);
            }
        }

        //--------------------
        public void UploadDirectory(string remoteDirPath, string localDirPath, bool createRootDir)
        {

            UploadRecursiveDirectory(remoteDirPath, localDirPath, createRootDir);
        }

        private void UploadRecursiveDirectory(string remoteDirPath, string localDirPath, bool createRootDir)
        {
            Connect();

            string[] files = Directory.GetFiles(localDirPath,".",System.IO.SearchOption.TopDirectoryOnly);
            string[] dirs = Directory.GetDirectories(localDirPath);

            string localDirName = new DirectoryInfo(localDirPath).Name;

            if (createRootDir)
            {

                // With createRootDir, the local folder's name is appended to the remote path. For
                // example, 'C:\src\site' into '/www' uploads into '/www/site'.
                remoteDirPath = remoteDirPath + "/" + localDirName;


                try
                {
                    // A failure to create the folder, for example because it already exists, is
                    // only logged, so the upload continues into the existing folder.
                    _client.CreateDirectory(remoteDirPath);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("UploadRecursiveDirectory => CreateDirectory:" + ex.Message);

                }

            }

            // This folder's files go first. Each is announced through FolderProgressChanged and
            // then sent by UploadFile, which changes the working directory to remoteDirPath.
            foreach (string file in files)
            {
                FolderUploadProgress fup = new FolderUploadProgress();
                StringBuilder sb = new StringBuilder();

                sb.Append(Path.GetFileName(file));

                fup.Message += remoteDirPath + "/" + sb.ToString();

                // Raised only when a FolderProgressChanged handler is attached.
                FolderProgressChanged?.Invoke(this, fup);

                UploadFile(remoteDirPath, file);
                
            }

            // Subfolders follow, always with createRootDir true, so the local tree is rebuilt
            // below the remote path even when the top call passed false.
            foreach (string dir in dirs)
            {
                UploadRecursiveDirectory(remoteDirPath, dir, true);
            }
        }

        public void Synchronize(string remoteDirPath, string localDirPath, string pattern)
        {
            Connect();

            Console.WriteLine("Start of FileSynchronisation");

            // Passes localDirPath as the library's source and remoteDirPath as its destination,
            // filtered by pattern, with no callback and no state object. The loop below waits on
            // the result and prints AsyncState every 300 ms.
            var result = (AsyncResult)_client.BeginSynchronizeDirectories(localDirPath, remoteDirPath, pattern, null, null);

            while (!result.IsCompleted)
            {

                Thread.Sleep(300);
                Console.WriteLine((string)result.AsyncState);
            }

            // The FileInfo list returned at the end is printed. A null or empty result prints
            // nothing between the start and end lines.
            var currentDownloadFiles = _client.EndSynchronizeDirectories(result);

            List<FileInfo> files = currentDownloadFiles?.ToList();

            if (files != null && files.Count > 0)
            {
                foreach (FileInfo item in files)
                {
                    Console.WriteLine(item.FullName);

                }
            }
            Console.WriteLine("End of FileSynchronisation");
        }

        public void CreateDirectory(string newPath)
        {
            Connect();
            // Errors are logged and rethrown, so the caller still receives them; DeleteDirectory
            // and DeleteFile follow the same pattern.
            try
            {
                _client.CreateDirectory(newPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine("CreateDirectory:" + ex.Message);
                throw;
            }
        }


        public void DeleteDirectory(string path)
        {
            Connect();
            try
            {
                _client.DeleteDirectory(path);
            }
            catch (Exception ex)
            {
                Console.WriteLine("DeleteDirectory:" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Empties the folder depth first: files are deleted and subfolders recursed, and the
        /// folder itself is removed only after its contents.
        /// </summary>
        public void DeleteWholeDirectory(string path)
        {
            Connect();

            try
            {

                List<SftpFile> files = _client.ListDirectory(path).ToList<SftpFile>();
                if (files != null && files.Count > 0)
                {
                    foreach (SftpFile fl in files)
                    {
                        if (fl.Name != "." && fl.Name != "..")
                        {
                            string entry = path + "/" + fl.Name;
                            if (fl.IsDirectory)
                            {
                                DeleteWholeDirectory(entry);
                            }
                            else if (fl.IsRegularFile)
                            {
                                _client.DeleteFile(entry);
                            }

                        }
                    }
                }

                _client.DeleteDirectory(path);
            }
            catch (Exception ex)
            {
                Console.WriteLine("DeleteWholeDirectory:" + ex.Message);

                throw;
            }
        }

        public void DeleteFile(string filePath)
        {
            Connect();
            try
            {
                _client.DeleteFile(filePath);
            }
            catch (Exception ex)
            {

                Console.WriteLine("DeleteFile:" + ex.Message);

                throw;
            }
        }

        public void GetAttributes(string path)
        {
            Connect();
            _client.GetAttributes(path);
        }

        public void SetAttributes(string path, short attributes)
        {
            Connect();
            try
            {
                _client.ChangePermissions(path, attributes);
            }
            catch (Exception ex)
            {
                Console.WriteLine("DeleteFile:" + ex.Message);

                throw;
            }
        }

        public IEnumerable<SftpFile> FilterHidden(IEnumerable<SftpFile> entries)
        {
            // An entry counts as hidden when its name starts with '.', the Unix convention.
            return entries.Where(x => !x.Name.StartsWith("."));
        }

        public string GetCurrentDir()
        {
            // Reads the working directory without contacting the server; it reflects the last
            // ChangeDirectory made by the other methods.
            return _client.WorkingDirectory;
        }

        public void Disconnect()
        {
            // Closes the session. Since the other methods call Connect first, the next operation
            // opens it again.
            _client.Disconnect();
        }
    }
}
