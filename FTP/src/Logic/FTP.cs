/*
 * Wraps FtpWebRequest to list, upload, download, rename, create and delete items under the remote
 * folder formed from Server and Dir. Every operation builds a fresh request through
 * CreateFTPRequest, which applies the shared credentials, passive binary transfer, TLS settings
 * and one connection group. Recursive operations create child FTP instances whose Dir is the
 * parent's Dir plus "/name", then merge the children's recorded item lists into the parent's
 * lists. The worker methods UploadFiles, DeleteFiles, CreateFolders and DeleteFolders claim open
 * ThreadItem entries by changing their status, run the transfer, then mark the entry done or
 * reopen it; they loop only while KeepThreadAliveFlag is true, so callers must set that flag
 * first. Progress accumulates in FTPGlobalVar and reaches listeners through the
 * NotifyUploadProgress, NotifyDeleteProgress and NotifyErrorMessage events.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;
using FTP.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.Authentication;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace FTP.Logic
{
    public class FTP
    {
        /// <summary>
        /// DoNotifyUploadProgress raises this event, and every call passes the same UploadProgress
        /// instance (upldPrg) after overwriting its fields.
        /// </summary>
        public delegate void delNotifyUploadProgress(UploadProgress uploadProgress);
        public event delNotifyUploadProgress NotifyUploadProgress;

        public delegate void delNotifyDeleteProgress(DeleteProgress deleteProgress);
        public event delNotifyDeleteProgress NotifyDeleteProgress;
        public delegate void delNotifyError(ErrorProgress errorMessage);
        public event delNotifyError NotifyErrorMessage;

        /// <summary>
        /// Holds the ErrorProgress created by the most recent DoNotifyErrorMessage call.
        /// </summary>
        private ErrorProgress errorMessage;
        /// <summary>
        /// Both overloads of calculationsForTotalProgress set these two values; progressPartFile is
        /// the amount the worker loops add to FTPGlobalVar.FilesTotalProgress per processed item.
        /// </summary>
        private double progressPart;
        private double progressPartFile;

        private string username;
        private string password;
        private string server;
        private string dir;
        private string sourcefolder;
        private List<string> listDeletedItems;
        private List<string> listUploadedItems;
        private List<string> listDownloadedItems;
        private string localDirPath;
        private double _progressIntervall;
        private bool _isSSLEncryption;
        private bool _autoDelete;
        private List<string> _listDelFiles;
        /// <summary>
        /// Static, so setting ConnectionLimit on any instance changes the value seen by every
        /// instance.
        /// </summary>
        private static uint _connectionLimit = 1;
        /// <summary>
        /// Built lazily from username and password by the first CreateFTPRequest call and reused
        /// afterwards. Changing Username or Password after that first request has no effect on it.
        /// Child instances in uploadDirectory, deleteDirectory and downloadDirectory receive this
        /// same object.
        /// </summary>
        private ICredentials _credentials;

        /// <summary>
        /// Defaults to false and no constructor sets it, so the worker loops do nothing until a
        /// caller sets it to true. The workers clear it on a connection failure, and
        /// HandleAuthenticationException clears it on an authentication error.
        /// </summary>
        public bool KeepThreadAliveFlag;

        public string Username { get => username; set => username = value; }
        public string Password { get => password; set => password = value; }
        public string Server { get => server; set => server = value; }
        public uint ConnectionLimit { get => _connectionLimit; set => _connectionLimit = value; }
        public string Dir { get => dir; set => dir = value; }
        public string SourceFolder { get => sourcefolder; set => sourcefolder = value; }
        public List<string> ListDeletedItems { get => listDeletedItems; set => listDeletedItems = value; }
        public List<string> ListUploadedItems { get => listUploadedItems; set => listUploadedItems = value; }
        public List<string> ListDownloadedItems { get => listDownloadedItems; set => listDownloadedItems = value; }
        public string LocalDirPath { get => localDirPath; set => localDirPath = value; }
        public double ProgressIntervall { get => _progressIntervall; set => _progressIntervall = value; }
        public bool IsSSLEncryption { get => _isSSLEncryption; set => _isSSLEncryption = value; }
        public bool AutoDelete { get => _autoDelete; set => _autoDelete = value; }
        /// <summary>
        /// The worker methods read these collections. UploadFiles, DeleteFiles, CreateFolders and
        /// DeleteFolders call into them without a null check, so each must be assigned before its
        /// worker runs; calculationsForTotalProgress() treats null as zero entries.
        /// </summary>
        public List<ThreadItem> ListThreadItems { get; set; }
        public List<ThreadItem> ListDeleteThreadItems { get; set; }
        public OwnTree<ThreadItem> FolderTree { get; set; }
        public OwnTree<ThreadItem> FolderDeleteTree { get; set; }
        public List<string> ListDelFiles { get => _listDelFiles; set => _listDelFiles = value; }
        public ICredentials Credentials { get => _credentials; set => _credentials = value; }
        /// <summary>
        /// Only the full constructors set this to true, so an instance made with the parameterless
        /// constructor sends requests with KeepAlive false. CloseConnections also sets it to false.
        /// </summary>
        public bool KeepAlive { get; set; }

        /// <summary>
        /// Size in bytes of the chunks read and written by downloadFile and uploadFile.
        /// </summary>
        private int bufferSize = 2048;
        /// <summary>
        /// ReadDir replaces the contents of this list through parseContent. The delete, download
        /// and sync methods enumerate it right after calling ReadDir.
        /// </summary>
        public List<FTPItem> ListFTPItems = new List<FTPItem>(50);
        /// <summary>
        /// These progress objects are reused for every notification, so a handler that keeps a
        /// reference sees the values change on the next call.
        /// </summary>
        UploadProgress upldPrg = new UploadProgress();
        DeleteProgress delPrg = new DeleteProgress();
        /// <summary>
        /// The shown code uses only the first element, so every request from every instance joins
        /// the same connection group.
        /// </summary>
        private string[] ftpgroupname = new string[]{ "ftpgroupname0", "ftpgroupname1", "ftpgroupname2", "ftpgroupname3" };
        /// <summary>
        /// Locked by FindFolderWithStatusOpen. Its recursive calls take the same lock again on the
        /// same thread, which Monitor allows.
        /// </summary>
        private object lockObjectSearch = new object();

        /// <summary>
        /// Constructor for Empty-Object
        /// </summary>
        public FTP()
        {
            // Only the three result lists are created; Server, Dir and the credentials stay null
            // until they are set through the properties.
            listDeletedItems = new List<string>(100);
            listUploadedItems = new List<string>(100);
            listDownloadedItems = new List<string>(100);
        }
        
        /// <summary>
        /// Constructor for complete object
        /// </summary>
        public FTP(string server, string username, string password, string dir, bool isSSLEncrypt, bool autoDelete)
        {
            FTPConstructor(server, username, password, dir, isSSLEncrypt, autoDelete);
        }
        public FTP(FTPSetting ftpSet)
        {
            // The setting's Directories value becomes Dir, the remote base path that every request
            // URI builds on.
            FTPConstructor(ftpSet.Servername, ftpSet.Username, ftpSet.Password, ftpSet.Directories, ftpSet.SSLTLSEncryption, ftpSet.AutoDelete);
        }
        /// <summary>
        /// Shared by both full constructors. It also creates fresh result lists, so a new instance
        /// always starts with empty deleted, uploaded and downloaded records.
        /// </summary>
        private void FTPConstructor(string server, string username, string password, string dir, bool isSSLEncrypt, bool autoDelete)
        {
            this.Server = server;
            this.Username = username;
            this.Password = password;
            this.Dir = dir;
            this.IsSSLEncryption = isSSLEncrypt;
            this._autoDelete = autoDelete;

            this.KeepAlive = true;

            listDeletedItems = new List<string>(100);
            listUploadedItems = new List<string>(100);
            listDownloadedItems = new List<string>(100);
        }


        private FtpWebRequest CreateFTPRequest(string uri)
        {
            try
            {
                FtpWebRequest ftpReq = (FtpWebRequest)WebRequest.Create(uri);
                // Credentials are created once per instance, on the first request, and then
                // reused.
                if (_credentials == null)
                {
                    _credentials = new NetworkCredential(username, password);
                }
                ftpReq.Credentials = _credentials;
                // With KeepAlive true, the control connection stays open in the group for later
                // requests until CloseConnections closes it.
                ftpReq.KeepAlive = KeepAlive;
                ftpReq.UseBinary = true;
                ftpReq.UsePassive = true;
                // A shared group name lets CloseConnections close the connections of all instances
                // with a single call.
                ftpReq.ConnectionGroupName = ftpgroupname[0];
                ftpReq.ServicePoint.ConnectionLimit = 10;
                // Both timeouts are int.MaxValue milliseconds, so a stalled server makes the
                // calling thread wait practically without limit.
                ftpReq.Timeout = int.MaxValue;
                ftpReq.ReadWriteTimeout = Int32.MaxValue;
                ftpReq.EnableSsl = _isSSLEncryption;
                // These two ServicePointManager settings are process-wide. Every call sets them
                // again, which affects every WebRequest in the process, not only FTP requests.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                ServicePointManager.ServerCertificateValidationCallback = CertValidation;


                return ftpReq;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Fehler bei CreateFTPRequest: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Accepts a server certificate only when the SSL policy check reported no errors; any name
        /// mismatch or chain error rejects the TLS connection.
        /// </summary>
        public static bool CertValidation(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        /// <summary>
        /// The request is built only to reach its ServicePoint; no command is sent. Setting
        /// KeepAlive to false first means requests this instance builds afterwards do not keep
        /// their connection open.
        /// </summary>
        public void CloseConnections()
        {
            this.KeepAlive = false;
            FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/");
            ftpReq.ServicePoint.CloseConnectionGroup(ftpgroupname[0]);
        }
        /// <summary>
        /// Success means the server answered a LIST on Dir. A WebException returns false and puts
        /// its message in errormessage. Exceptions of other types are not caught here and reach the
        /// caller.
        /// </summary>
        public bool CheckFTPConnection(out string errormessage)
        {
            errormessage = "";
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/");
                if (ftpReq != null)
                {
                    ftpReq.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                    FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                    response.Close();
                    ftpReq = null;
                }
                else
                {
                    return false;
                }

            }
            catch (WebException ex)
            {
                Console.WriteLine("Fehler beim Test der FTP-Verbindung: " + ex.Message);
                errormessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// A trailing " -a" is appended to the path and reaches the server as part of the LIST
        /// argument. The method returns the raw lines and refills ListFTPItems from them. It
        /// returns null when the listing is empty, and in that case ListFTPItems is left empty.
        /// </summary>
        public string[] ReadDir(bool retryOnWin32Error = true)
        {
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/ -a");
                ftpReq.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                Stream responseData = response.GetResponseStream();

                StreamReader reader = new StreamReader(responseData);
                String names = null;
                try
                {
                    // Lines are joined with "|" and split again later. Example: the lines "x" and
                    // "y" give "x|y|", the last separator is removed to give "x|y", and the split
                    // yields two entries.
                    while (reader.Peek() != -1)
                    {
                        names = names + reader.ReadLine() + "|";
                    }
                    if (names != null)
                    {
                        // Removes the trailing separator added after the last line.
                        names = names.Remove(names.Length - 1);
                    }

                }
                catch (WebException ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                reader.Close();
                response.Close();
                responseData.Close();

                try
                {
                    // An empty listing leaves no entries of an earlier listing behind.
                    this.ListFTPItems.Clear();
                    if (names != null && names != "")
                    {
                        string[] directoryList = names.Split("|".ToCharArray());
                        // parseContent clears ListFTPItems again and adds one FTPItem for each
                        // line the regex can parse.
                        parseContent(directoryList);
                        return directoryList;
                    }
                }
                catch (WebException ex)
                {
                    Console.WriteLine(ex.ToString());
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Methode ReadDir: " + ex.ToString());
                // An AuthenticationException whose inner exception is a Win32Exception leads to one
                // new ReadDir attempt, whose listing is returned. When that attempt fails as well,
                // or on any other failure, the error is reported through NotifyErrorMessage and
                // then rethrown.
                if (ex is AuthenticationException)
                {
                    if (retryOnWin32Error && ex.InnerException is Win32Exception)
                    {
                        Console.WriteLine("Methode ReadDir: FTP Verbindung Athentification aufgetreten");
                        // The retry passes false, so at most one extra attempt is made and a
                        // second Win32 failure takes the reporting branch.
                        return ReadDir(false);
                    }
                    else
                    {
                        DoNotifyErrorMessage("Fehler beim Verzeichnis auslesen: " + ex.Message);
                        throw;
                    }
                }
                else
                {
                    DoNotifyErrorMessage("Fehler beim Verzeichnis auslesen: " + ex.Message);
                    throw;
                }

            }
            return null;
        }
        /// <summary>
        /// Turns the lines of a Unix-style long listing into FTPItems. A line that does not match
        /// gives empty groups, so ulong.Parse on the empty SIZE value throws inside the file
        /// branch; the empty catch swallows that, and the line is simply dropped.
        /// </summary>
        private void parseContent(string[] directoryList)
        {
            try
            {
                this.ListFTPItems.Clear();

                foreach (string str in directoryList)
                {
                    // filtering ftp line output for files
                    Regex regexFile = new Regex(@"^((?<DIR>([dD]{1}))|)(?<ATTRIBS>(.*))\s(?<SIZE>([0-9]{1,}))\s(?<DATE>((?<MONTHDAY>((?<MONTH>(Jan|Feb|Mar|Apr|May|Jun|Jul|Aug|Sep|Oct|Nov|Dec))\s(?<DAY>([0-9\s]{2}))))\s(\s(?<YEAR>([0-9]{4}))|(?<TIME>([0-9]{2}\:[0-9]{2})))))\s(?<NAME>([A-Za-z0-9\u00C0-\u017F\u0026\,\-\._\s]{1,}))$");

                    // create ParseMatch Object (to check if the line should be filtered?)
                    Match match = regexFile.Match(str);

                    // Return file groups
                    System.Text.RegularExpressions.Group dirGroup = match.Groups["DIR"];
                    System.Text.RegularExpressions.Group attribsGroup = match.Groups["ATTRIBS"];
                    System.Text.RegularExpressions.Group sizeGroup = match.Groups["SIZE"];
                    System.Text.RegularExpressions.Group nameGroup = match.Groups["NAME"];
                    // Only a lowercase "d" counts as a directory. A leading "D" is captured by the
                    // group but fails this comparison, so that line takes the file branch.
                    if (dirGroup.ToString() == "d")
                    {
                        FTPItem item = new FTPItem(nameGroup.ToString(), true, ulong.Parse(sizeGroup.ToString()));
                        item.Permission = new PermissionsHandler(); //Berechtigung.. Test
                        // For directory lines the "d" is consumed by the DIR group, so ATTRIBS
                        // already begins at the permission characters.
                        item.Permission.SetPermissionsFromAttributes(attribsGroup.Value);
                        // The "." and ".." entries are not added, so a directory listing holding
                        // only these entries leaves ListFTPItems empty.
                        if (item.ItemName != "." && item.ItemName != "..")
                            this.ListFTPItems.Add(item);
                    }
                    else
                    {
                        try
                        {
                            FTPItem item2 = new FTPItem(nameGroup.ToString(), false, ulong.Parse(sizeGroup.ToString()));
                            item2.Permission = new PermissionsHandler(); //Berechtigung.. Test
                            // For file lines, the type character (for example the "-" in
                            // "-rw-r--r--") sits at the start of ATTRIBS, so it is cut off before
                            // the permissions are parsed.
                            item2.Permission.SetPermissionsFromAttributes(attribsGroup.Value.Substring(1));
                            this.ListFTPItems.Add(item2);
                        }
                        catch { }

                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Methode parseContent: " + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Sends NLST, which returns names only. For an empty listing, names stays null; Remove
        /// then throws inside the first try and Split throws inside the second, both are logged,
        /// and the method returns null.
        /// </summary>
        public string[] directoryListSimple()
        {
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/");

                ftpReq.Method = WebRequestMethods.Ftp.ListDirectory;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                Stream responseData = response.GetResponseStream();

                StreamReader reader = new StreamReader(responseData);
                String names = null;
                try
                {
                    while (reader.Peek() != -1)
                    {
                        names = names + reader.ReadLine() + "|";
                    }
                    names = names.Remove(names.Length - 1);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                reader.Close();
                responseData.Close();
                response.Close();
                try
                {
                    return names.Split("|".ToCharArray());
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
            return null;
        }
        /// <summary>
        /// Download a file from ftp-server to local filesystem
        /// </summary>
        /// <param name="remoteFile">Remote source filepath</param>
        /// <param name="localFile">local destination filepath</param>
        public void downloadFile(string remoteFile, string localFile)
        {
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/" + remoteFile);

                ftpReq.Method = WebRequestMethods.Ftp.DownloadFile;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                Stream responseData = response.GetResponseStream();

                // FileMode.Create truncates an existing local file. A read error partway through
                // closes the partial file and is passed on, so the file is not recorded as
                // downloaded.
                FileStream fileStream = new FileStream(localFile, FileMode.Create);
                byte[] buffer = new byte[bufferSize];
                int count = responseData.Read(buffer, 0, bufferSize);
                try
                {
                    while (count > 0)
                    {
                        fileStream.Write(buffer, 0, count);
                        count = responseData.Read(buffer, 0, bufferSize);
                    }

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    fileStream.Close();
                    response.Close();
                    throw;
                }
                fileStream.Close();
                responseData.Close();
                response.Close();

                // record downloaded file to global list
                listDownloadedItems.Add(localFile);


            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// The local file is checked before GetRequestStream, which is where the server is first
        /// contacted for the store. Progress is notified after every chunk. localFile is recorded
        /// in ListUploadedItems only after the request stream has been disposed without error.
        /// </summary>
        public void uploadFile(string remoteFile, string localFile, bool retryOnWin32Error = true)
        {
            try
            {
                // Global state shared by all instances and threads, so with parallel uploads it
                // holds the file started most recently.
                FTPGlobalVar.FileUploadName = localFile;
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/" + remoteFile);

                ftpReq.Method = WebRequestMethods.Ftp.UploadFile;

                // If another process holds the local file open, or it does not exist, the upload
                // fails before the server is asked to store anything, so the remote file is kept.
                if (IsFileLocked(localFile))
                {
                    throw new IOException(FTPResources.FTP_ErrorUploadFile);
                }
                Stream requestStream = ftpReq.GetRequestStream();

                using (FileStream upfileStream = new FileStream(localFile, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    long fileLength = upfileStream.Length;
                    byte[] buffer = new byte[bufferSize];
                    int count = upfileStream.Read(buffer, 0, bufferSize);
                    try
                    {
                        long readCountTmp = 0;
                        // FileUploadProgress restarts at zero for every file. UploadDone is not
                        // reset here, so it keeps adding bytes across files.
                        FTPGlobalVar.FileUploadProgress = 0.0;
                        while (count != 0)
                        {

                            readCountTmp += count;
                            FTPGlobalVar.UploadDone += count;
                            requestStream.Write(buffer, 0, count);
                            count = upfileStream.Read(buffer, 0, bufferSize);
                            // An empty file never enters the loop, because the first Read already
                            // returns 0. This check only keeps the division safe.
                            if (fileLength != 0)
                            {
                                // The division is done on longs before the cast, so the percentage
                                // is truncated to a whole number. Example: 3000 of 4096 bytes
                                // gives 300000 / 4096 = 73, so 73.0, not 73.24.
                                FTPGlobalVar.FileUploadProgress = Math.Round((double)(readCountTmp * 100 / fileLength), 2);
                            }

                            // The managed thread id lets listeners tell apart the progress of
                            // parallel upload workers.
                            int threadid = Thread.CurrentThread.ManagedThreadId;
                            DoNotifyUploadProgress((int)FTPGlobalVar.FileUploadProgress, (int)FTPGlobalVar.FilesTotalProgress, this.Dir + "/" + remoteFile, "Upload: ", threadid);

                        }
                        Thread.Sleep(20);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                        // Aborting releases the request stream and its data connection.
                        ftpReq.Abort();
                        throw;
                    }
                    upfileStream.Close();
                }
                // The transfer is finished by disposing the request stream; the method never calls
                // GetResponse.
                requestStream.Dispose();
                // record uploaded file to global list
                listUploadedItems.Add(localFile);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Methode UploadFile: " + localFile + ": " + ex.ToString());
                if (ex is AuthenticationException)
                {
                    // This mirrors ReadDir: a Win32 authentication failure starts the whole upload
                    // once more, and its success ends the call. When that attempt fails too, or on
                    // every other error, the error is reported once and then rethrown.
                    if (retryOnWin32Error && ex.InnerException is Win32Exception)
                    {
                        Console.WriteLine("Methode UploadFile: FTP Verbindung Athentification aufgetreten");
                        uploadFile(remoteFile, localFile, false);
                        return;
                    }
                    else
                    {
                        DoNotifyErrorMessage(FTPResources.FTP_ErrorUploadFile + " " + localFile + ": " + ex.Message);
                    }

                }
                else if (ex is IOException)
                {
                    // This branch also receives the IOException thrown when IsFileLocked reported
                    // the local file as locked or missing.
                    DoNotifyErrorMessage("IOExeption: " + localFile + ": " + ex.Message);
                }
                else
                {
                    DoNotifyErrorMessage(FTPResources.FTP_ErrorUploadFile_bei + " " + localFile + ": " + ex.Message);
                }
                throw;
            }

        }
        /// <summary>
        /// Nothing happens without subscribers. Every call overwrites and sends the single upldPrg
        /// object.
        /// </summary>
        private void DoNotifyUploadProgress(int fileProgress, int totalProgress, string filename, string text, int threadID = -1)
        {
            if (NotifyUploadProgress != null && NotifyUploadProgress.GetInvocationList().Length > 0)
            {

                upldPrg.FileProgress = fileProgress;
                upldPrg.TotalProgress = totalProgress;
                upldPrg.filename = filename;
                upldPrg.text = text;
                upldPrg.ThreadID = threadID;
                NotifyUploadProgress(upldPrg);
            }
        }
        /// <summary>
        /// Like DoNotifyUploadProgress, but for the shared delPrg object; deleteFile passes 100 and
        /// deleteDirectory passes 0 as the file progress.
        /// </summary>
        private void DoNotifyDeleteProgress(int fileProgress, int totalProgress, string filename)
        {
            if (NotifyDeleteProgress != null && NotifyDeleteProgress.GetInvocationList().Length > 0)
            {
                delPrg.FileProgress = fileProgress;
                delPrg.TotalProgress = totalProgress;
                delPrg.filename = filename;
                NotifyDeleteProgress(delPrg);
            }
        }
        /// <summary>
        /// A new ErrorProgress is created per call, is kept in errorMessage and is handed to the
        /// subscribers.
        /// </summary>
        private void DoNotifyErrorMessage(string error)
        {
            if (NotifyErrorMessage != null && NotifyErrorMessage.GetInvocationList().Length > 0)
            {
                errorMessage = new ErrorProgress(error);
                NotifyErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Delete a file on the ftp server
        /// </summary>
        public void deleteFile(string deleteFile)
        {
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/" + deleteFile);

                ftpReq.Method = WebRequestMethods.Ftp.DeleteFile;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                response.Close();

                listDeletedItems.Add(this.Dir + "/" + deleteFile);
                this.DoNotifyDeleteProgress(100, (int)FTPGlobalVar.FilesTotalProgress, this.Dir + "/" + deleteFile);
                Thread.Sleep(20);
            }
            catch (Exception ex)
            {
                Console.WriteLine(deleteFile + ": " + ex.ToString());

                if (ex is WebException)
                {
                    FtpWebResponse ftpResponse = ((WebException)ex).Response as FtpWebResponse;
                    if (ftpResponse != null && ftpResponse.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    {
                        DoNotifyErrorMessage(FTPResources.FTP_ErrorDeleteFile + " " + ex.Message + ": " + deleteFile);
                    }
                    else
                        throw;
                }
                else
                    throw;
            }
        }
        /// <summary>
        /// Delete all files and sub-directories of the directory
        /// </summary>
        public void deleteAllFilesAndDirectories()
        {
            try
            {
                // On an empty directory ReadDir returns null and leaves ListFTPItems empty, so the
                // loop does nothing.
                this.ReadDir();
                this.listDeletedItems.Clear();
                //Dateien löschen
                foreach (FTPItem ftpItem in this.ListFTPItems)
                {
                    if (ftpItem.IsDirectory)
                    {
                        this.deleteDirectory(ftpItem.ItemName);
                    }
                    else
                    {
                        this.deleteFile(ftpItem.ItemName);
                    }
                }
            }
            catch (WebException ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Delete a directory including all files and all sub-directories recursively
        /// </summary>
        public void deleteDirectory(string deleteDirectory)
        {
            try
            {
                //Unterordner löschen
                FTP subTree = new FTP(this.server, this.username, this.password, this.dir + "/" + deleteDirectory, this._isSSLEncryption, this._autoDelete);
                subTree.Credentials = this._credentials;
                subTree.NotifyDeleteProgress = NotifyDeleteProgress;
                subTree.deleteAllFilesAndDirectories();
                //Ordner löschen
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/" + deleteDirectory);

                ftpReq.Method = WebRequestMethods.Ftp.RemoveDirectory;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                response.Close();
                // The folder's own path is added before the paths collected by the child, so in
                // ListDeletedItems a folder comes before its contents.
                this.listDeletedItems.Add(this.Dir + "/" + deleteDirectory);
                this.listDeletedItems.AddRange(subTree.listDeletedItems);
                this.DoNotifyDeleteProgress(0, (int)FTPGlobalVar.FilesTotalProgress, this.Dir + "/" + deleteDirectory);
                Thread.Sleep(20);
            }
            catch (Exception ex)
            {
                Console.WriteLine(deleteDirectory + ": " + ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Delete directory on FTP-Server
        /// </summary>
        public void deleteDir()
        {
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir);

                ftpReq.Method = WebRequestMethods.Ftp.RemoveDirectory;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                response.Close();
                this.DoNotifyDeleteProgress(100, (int)FTPGlobalVar.FilesTotalProgress, Dir);
                Thread.Sleep(20);
            }
            catch (Exception ex)
            {
                Console.WriteLine(Dir + ": " + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Removes Dir/folderpath. Unlike the parameterless overload, a failure is also reported
        /// through NotifyErrorMessage before it is rethrown.
        /// </summary>
        public void deleteDir(string folderpath)
        {
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/" + folderpath);

                ftpReq.Method = WebRequestMethods.Ftp.RemoveDirectory;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                response.Close();
                this.DoNotifyDeleteProgress(100, (int)FTPGlobalVar.FilesTotalProgress, this.Dir + "/" + folderpath);
                Thread.Sleep(20);
            }
            catch (Exception ex)
            {
                Console.WriteLine(Dir + ": " + ex.ToString());
                DoNotifyErrorMessage(FTPResources.FTP_ErrorDeleteFolder + " " + ex.Message + ": " + folderpath);
                throw;
            }
        }
        /// <summary>
        /// rename file on FTP Server
        /// </summary>
        public void renameFile(string currentFileName, string newFileName)
        {
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/" + currentFileName);

                ftpReq.Method = WebRequestMethods.Ftp.Rename;
                ftpReq.RenameTo = newFileName;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                response.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }

        }
        /// <summary>
        /// create a directory
        /// </summary>
        public void createDirectory(string newDirectory)
        {
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/" + newDirectory);

                ftpReq.Method = WebRequestMethods.Ftp.MakeDirectory;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                response.Close();

                int threadid = Thread.CurrentThread.ManagedThreadId;
                DoNotifyUploadProgress((int)FTPGlobalVar.FileUploadProgress, (int)FTPGlobalVar.FilesTotalProgress, this.Dir + "/" + newDirectory, FTPResources.CreateFolder + ": ", threadid);
                Thread.Sleep(20);
            }
            catch (Exception ex)
            {
                if (!HandleAuthenticationException(ex, "createDirectory"))
                {
                    Console.WriteLine("Method: createDirectory: " + ex.ToString());
                    DoNotifyErrorMessage(FTPResources.ErrorCreateDir + ": " + ex.Message);
                    throw;
                }
            }
        }
        /// <summary>
        /// upload a directory and all its subdirectories with their file(s) recursively to the ftp server's "dir".(Important: "dir" as a valid, already existing directory!
        /// </summary>
        public void uploadDirectory(string localDirPath)
        {
            FTPGlobalVar.FilesTotalProgress = 0;
            // upload source files first
            string[] files = System.IO.Directory.GetFiles(localDirPath, "*.*");
            string[] subDirs = System.IO.Directory.GetDirectories(localDirPath);

            // Sets progressPart and progressPartFile from the numbers of files and subfolders at
            // this level.
            this.calculationsForTotalProgress(files, subDirs);

            foreach (string tmpFileName in files)
            {
                string fileName = Path.GetFileName(tmpFileName);
                // The remote file name is the local file name without its path.
                this.uploadFile(fileName, tmpFileName);
            }
            // recursively upload sub-directories
            foreach (string subDir in subDirs)
            {
                string newDir = Path.GetFileName(subDir);
                // createDirectory rethrows an error here, for example when the remote folder
                // already exists, and that ends the whole upload.
                this.createDirectory(newDir);

                FTP subTree = new FTP(this.server, this.username, this.password, this.dir + "/" + newDir, this._isSSLEncryption, this._autoDelete);
                subTree.Credentials = this._credentials;
                subTree.uploadDirectory(subDir);
                this.listUploadedItems.AddRange(subTree.ListUploadedItems);
            }
        }
        /// <summary>
        /// Compares the current ListFTPItems, so ReadDir must have run first. It does nothing
        /// unless _autoDelete is set. Names are compared with ==, which is ordinal and
        /// case-sensitive. Each remote entry with no local counterpart of the same kind is deleted,
        /// and folders are deleted with all their contents.
        /// </summary>
        public void deleteFilesThatLocallyDontExist(string[] files, string[] subDirs)
        {
            if (this._autoDelete == true)
            {
                foreach (FTPItem ftpItem in this.ListFTPItems)
                {
                    bool match = false;
                    if (ftpItem.IsDirectory)
                    {
                        foreach (string localDirPath in subDirs)
                        {
                            string dirname = System.IO.Path.GetFileName(localDirPath);
                            if (ftpItem.ItemName == dirname)
                            {
                                match = true;
                                break;
                            }
                        }
                        if (match == false)
                        {
                            this.deleteDirectory(ftpItem.ItemName);
                        }
                    }
                    else
                    {
                        foreach (string localfilepath in files)
                        {
                            string filename = System.IO.Path.GetFileName(localfilepath);
                            if (ftpItem.ItemName == filename)
                            {
                                match = true;
                                break;
                            }
                        }
                        if (match == false)
                        {
                            this.deleteFile(ftpItem.ItemName);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Splits ProgressIntervall over the subfolders plus one share for the files. Example:
        /// ProgressIntervall 100 with 3 subfolders and 4 files gives progressPart 100 / 4 = 25 and
        /// progressPartFile 25 / 4 = 6.25.
        /// </summary>
        private void calculationsForTotalProgress(string[] files, string[] subDirs)
        {
            if (subDirs.Length > 0)
            {
                if (files.Length > 0)
                {
                    progressPart = ProgressIntervall / (subDirs.Length + 1);
                    progressPartFile = (progressPart / files.Length);
                }
                else
                {
                    progressPart = ProgressIntervall / subDirs.Length;
                    progressPartFile = 0;
                }
            }
            else
            {
                if (files.Length > 0)
                {
                    progressPart = ProgressIntervall;
                    progressPartFile = (progressPart / files.Length);
                }
                else
                {
                    progressPart = 0;
                    progressPartFile = ProgressIntervall;
                }
            }
        }
        /// <summary>
        /// Spreads ProgressIntervall evenly over every queued item. Example: 6 upload items, 4
        /// nodes in FolderTree and no delete work, with an interval of 100, give 100 / 10 = 10 per
        /// item. FolderTree contributes CountAllNodes, while FolderDeleteTree contributes Count.
        /// </summary>
        public void calculationsForTotalProgress()
        {
            int countThrItems = 0;
            int countTreeNodes = 0;
            int countDelThrItems = 0;
            int countDelTree = 0;
            if (this.ListThreadItems != null)
                countThrItems = this.ListThreadItems.Count;
            if (this.FolderTree != null)
                countTreeNodes = FolderTree.CountAllNodes;
            if (this.ListDeleteThreadItems != null)
                countDelThrItems = this.ListDeleteThreadItems.Count;
            if (this.FolderDeleteTree != null)
                countDelTree = FolderDeleteTree.Count;
            var allentries = countThrItems + countTreeNodes + countDelThrItems + countDelTree;
            if (allentries > 0)
            {
                progressPart = ProgressIntervall;
                progressPartFile = (progressPart / allentries);
            }
            else
            {
                progressPart = 0;
                progressPartFile = ProgressIntervall;
            }
        }

        /// <summary>
        /// Depth-first, pre-order search below the given node; the node itself is never checked. It
        /// descends only into children marked done and skips inprogress subtrees. That way a folder
        /// is handed out only after its parent has been created. When nothing open is found the
        /// result is null, because every path out of the switch leaves ftfound null.
        /// </summary>
        OwnTree<ThreadItem> FindFolderWithStatusOpen(OwnTree<ThreadItem> foldertree)
        {
            lock (lockObjectSearch)
            {
                OwnTree<ThreadItem> ftfound = null;
                for (int i = 0; i < foldertree.Count; i++)
                {
                    ftfound = foldertree.GetChild(i);
                    switch (ftfound.Value.Status)
                    {
                        case ProcessStatus.open:
                            return ftfound;
                        case ProcessStatus.inprogress:
                            ftfound = null;
                            break;
                        case ProcessStatus.done:
                            ftfound = FindFolderWithStatusOpen(ftfound);
                            if (ftfound != null)
                                return ftfound;
                            else
                                break;
                        default:
                            ftfound = null;
                            break;
                    }
                }
                return ftfound;
            }
        }
        /// <summary>
        /// Returns the deepest open folder along the first open branch. An open child is returned
        /// only when it has no open child of its own, so DeleteFolders removes inner folders before
        /// their parents. Subtrees below done or inprogress nodes are not searched, and this search
        /// takes no lock.
        /// </summary>
        OwnTree<ThreadItem> FindLastFolderWithStatusOpen(OwnTree<ThreadItem> foldertree)
        {
            OwnTree<ThreadItem> ftfound = null;
            for (int i = 0; i < foldertree.Count; i++)
            {
                ftfound = foldertree.GetChild(i);
                switch (ftfound.Value.Status)
                {
                    case ProcessStatus.open:
                        OwnTree<ThreadItem> last = FindLastFolderWithStatusOpen(ftfound);
                        if (last != null)
                            return last;
                        else
                            return ftfound;
                    case ProcessStatus.inprogress:
                        ftfound = null;
                        break;
                    case ProcessStatus.done:
                        ftfound = null;
                        break;
                    default:
                        ftfound = null;
                        break;
                }
            }
            return ftfound;
        }
        /// <summary>
        /// Creates the folders of FolderTree one by one. A folder is marked inprogress before any
        /// request, so other workers skip it. It is created only when directoryExists reports it
        /// missing. On failure it is reopened for a later attempt, and a connection failure stops
        /// the loop.
        /// </summary>
        public void CreateFolders()
        {
            lock (new object())
            {

                OwnTree<ThreadItem> foundItem = FindFolderWithStatusOpen(this.FolderTree);
                while (foundItem != null && this.KeepThreadAliveFlag == true)
                {
                    foundItem.Value.Status = ProcessStatus.inprogress;
                    try
                    {
                        // FolderPath holds a path that starts with one separator character. That
                        // character is dropped so the path becomes relative to Dir.
                        string folder = foundItem.Value.FolderPath.Substring(1);
                        if (!this.directoryExists(folder))
                        {
                            // An authentication error inside createDirectory is swallowed but
                            // clears KeepThreadAliveFlag, so the folder is marked done and the
                            // loop then ends.
                            this.createDirectory(folder);
                        }
                        foundItem.Value.Status = ProcessStatus.done;
                    }
                    catch (WebException webEx)
                    {
                        Console.WriteLine("Method CreateFolders: " + webEx.Message);

                        foundItem.Value.Status = ProcessStatus.open;
                        if (webEx.Status == WebExceptionStatus.ConnectFailure)
                        {
                            this.KeepThreadAliveFlag = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Method CreateFolders: " + ex.Message);

                        foundItem.Value.Status = ProcessStatus.open;
                    }
                    foundItem = FindFolderWithStatusOpen(this.FolderTree);
                    // The share is added after every attempt, including failed ones that reopened
                    // the folder.
                    FTPGlobalVar.FilesTotalProgress += progressPartFile;
                }
            }
        }
        /// <summary>
        /// Removes the folders of FolderDeleteTree from the inside out. Nothing is done when there
        /// is no open folder, or when a direct child of the first folder found is inprogress or
        /// other. ChildInProgress is consulted only for that first folder.
        /// </summary>
        public void DeleteFolders()
        {
            lock (new object())
            {
                OwnTree<ThreadItem> foundItem = FindLastFolderWithStatusOpen(this.FolderDeleteTree);
                bool inprogressFlag = foundItem == null || ChildInProgress(foundItem);
                if (!inprogressFlag)
                {
                    foundItem.Value.Status = ProcessStatus.inprogress;
                    while (foundItem != null && this.KeepThreadAliveFlag == true)
                    {
                        foundItem.Value.Status = ProcessStatus.inprogress;
                        try
                        {
                            string folder = foundItem.Value.FolderPath.Substring(1);
                            // A folder that is missing or not empty is left with status
                            // inprogress, so FindLastFolderWithStatusOpen does not return it again
                            // and the loop moves on.
                            if (this.directoryExists(folder) && this.directoryIsEmpty(folder))
                            {
                                this.deleteDir(folder);
                                foundItem.Value.Status = ProcessStatus.done;
                            }

                        }
                        catch (WebException webEx)
                        {
                            Console.WriteLine("Method DeleteFolders: " + webEx.Message);

                            foundItem.Value.Status = ProcessStatus.open;
                            if (webEx.Status == WebExceptionStatus.ConnectFailure)
                            {
                                this.KeepThreadAliveFlag = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Method DeleteFolders: " + ex.Message);
                            foundItem.Value.Status = ProcessStatus.open;
                        }
                        foundItem = FindLastFolderWithStatusOpen(this.FolderDeleteTree);
                    }
                }
            }
        }
        /// <summary>
        /// Checks direct children only. A child counts as busy when it is inprogress or other.
        /// </summary>
        private bool ChildInProgress(OwnTree<ThreadItem> ot)
        {
            bool processflag = false;
            for (int i = 0; i < ot.Count; i++)
            {
                OwnTree<ThreadItem> otc = ot.GetChild(i);
                if (otc.Value.Status == ProcessStatus.inprogress || otc.Value.Status == ProcessStatus.other)
                {
                    processflag = true;
                    break;
                }
            }
            return processflag;
        }
        /// <summary>
        /// Deletes every open entry of ListDeleteThreadItems, marking each inprogress before it is
        /// deleted. On success it adds progressPartFile to FilesTotalProgress; on failure it
        /// reopens the entry, and a connection failure stops the loop.
        /// </summary>
        public void DeleteFiles()
        {
            lock (new object())
            {
                // Another worker may already have taken every item, so foundItem can be null here.
                ThreadItem foundItem = this.ListDeleteThreadItems.Find((e) => e.Status == ProcessStatus.open);
                while (foundItem != null && this.KeepThreadAliveFlag == true)
                {

                    foundItem.Status = ProcessStatus.inprogress;
                    string filename = Path.GetFileName(foundItem.File);
                    // Dir and the item's Dir are joined without a separator, so the item's Dir
                    // must begin with one. Example: "site" and "/img" give "site/img".
                    string directory = this.Dir + foundItem.Dir;
                    try
                    {
                        if (foundItem.Dir.Length > 0)
                        {
                            // The child is given no Credentials, so it builds its own from
                            // username and password on its first request.
                            FTP subTree = new FTP(this.server, this.username, this.password, directory, this._isSSLEncryption, this._autoDelete);
                            subTree.ProgressIntervall = progressPartFile;
                            subTree.calculationsForTotalProgress();
                            subTree.NotifyUploadProgress = NotifyUploadProgress;
                            subTree.NotifyDeleteProgress = NotifyDeleteProgress;
                            subTree.NotifyErrorMessage = NotifyErrorMessage;
                            subTree.deleteFile(filename);

                            this.listDeletedItems.AddRange(subTree.listDeletedItems);

                        }
                        else
                        {
                            // deleteFile swallows a file-unavailable reply, so such an entry is
                            // still marked done.
                            this.deleteFile(filename);
                        }
                        foundItem.Status = ProcessStatus.done;
                        FTPGlobalVar.FilesTotalProgress += progressPartFile;
                    }
                    catch (WebException webEx)
                    {
                        Console.WriteLine("Method DeleteFiles: " + webEx.Message);

                        foundItem.Status = ProcessStatus.open;
                        if (webEx.Status == WebExceptionStatus.ConnectFailure)
                        {
                            this.KeepThreadAliveFlag = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Method DeleteFiles: " + ex.Message);
                        foundItem.Status = ProcessStatus.open;
                    }
                    foundItem = this.ListDeleteThreadItems.Find((e) => e.Status == ProcessStatus.open);
                }
            }
        }
        /// <summary>
        /// Uploads every open entry of ListThreadItems. localDirPath and the item's File are joined
        /// directly, as are Dir and the item's Dir, so both item paths must begin with a separator.
        /// </summary>
        public void UploadFiles()
        {
            object upLock = new object();
            System.Threading.ReaderWriterLockSlim rwLock = new System.Threading.ReaderWriterLockSlim();
            rwLock.EnterReadLock();
            lock (upLock)
            {

                // Another worker may already have taken every item, so foundItem can be null here.
                ThreadItem foundItem = this.ListThreadItems.Find((e) => e.Status == ProcessStatus.open);

                while (foundItem != null && this.KeepThreadAliveFlag == true)
                {
                    foundItem.Status = ProcessStatus.inprogress;
                    string localSourceFile = this.localDirPath + foundItem.File;
                    string filename = Path.GetFileName(foundItem.File);
                    string directory = this.Dir + foundItem.Dir;
                    try
                    {
                        // A locked or missing local file is skipped without an exception. Its
                        // entry stays inprogress, so this loop does not pick it up again.
                        if (!IsFileLocked(localSourceFile))
                        {

                            if (foundItem.Dir.Length > 0)
                            {
                                FTP subTree = new FTP(this.server, this.username, this.password, directory, this._isSSLEncryption, this._autoDelete);
                                subTree.ProgressIntervall = progressPartFile;
                                subTree.calculationsForTotalProgress();
                                subTree.NotifyUploadProgress = NotifyUploadProgress;
                                subTree.NotifyErrorMessage = NotifyErrorMessage;
                                subTree.uploadFile(filename, localSourceFile);

                                this.listUploadedItems.AddRange(subTree.ListUploadedItems);

                            }
                            else
                            {
                                this.uploadFile(filename, localSourceFile);
                            }
                            foundItem.Status = ProcessStatus.done;
                            FTPGlobalVar.FilesTotalProgress += progressPartFile;
                        }

                    }
                    catch (WebException webEx)
                    {
                        Console.WriteLine("Method UploadFiles: " + webEx.Message);
                        foundItem.Status = ProcessStatus.open;
                        if (webEx.Status == WebExceptionStatus.ConnectFailure)
                        {
                            this.KeepThreadAliveFlag = false;
                        }
                        // A permanent refusal (a 5xx reply such as 553, no write permission) would
                        // come again on every try, so that item is not reopened; the error was
                        // reported by uploadFile.
                        else if (webEx.Response is FtpWebResponse && (int)((FtpWebResponse)webEx.Response).StatusCode >= 500)
                        {
                            foundItem.Status = ProcessStatus.other;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Method UploadFiles: " + ex.Message);
                        foundItem.Status = ProcessStatus.open;
                    }
                    foundItem = this.ListThreadItems.Find((e) => e.Status == ProcessStatus.open);

                }
                rwLock.ExitReadLock();
            }
        }
        /// <summary>
        /// check, if a file is locked
        /// </summary>
        public bool IsFileLocked(string filename)
        {
            bool locked = false;

            try
            {
                // Read access is enough, so a read-only file can be checked. A missing file raises
                // FileNotFoundException, an IOException, and counts as locked; nothing is created.
                FileStream fs = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None);
                fs.Close();

            }
            catch (IOException ex)
            {
                locked = true;
                Console.WriteLine("IO Exception: " + filename + "ist gelockt: " + ex.Message);
            }
            return locked;
        }

        /// <summary>
        /// Deletes all remote files and directories that do not exist locally
        /// </summary>
        public void deleteFilesThatLocallyDontExist()
        {
            string[] files = System.IO.Directory.GetFiles(localDirPath, "*.*");
            string[] subDirs = System.IO.Directory.GetDirectories(localDirPath);
            try
            {
                this.ReadDir();
                foreach (FTPItem ftpItem in this.ListFTPItems)
                {
                    bool match = false;
                    if (ftpItem.IsDirectory)
                    {
                        // The loop variable hides the field of the same name; the later child
                        // setup reaches the field through this.
                        foreach (string localDirPath in subDirs)
                        {
                            string dirname = System.IO.Path.GetFileName(localDirPath);
                            if (ftpItem.ItemName == dirname)
                            {
                                match = true;
                                break;
                            }
                        }
                        if (match == false)
                        {
                            this.deleteDirectory(ftpItem.ItemName);
                        }
                        else
                        {
                            // Folders present on both sides are compared again one level down,
                            // with the local path extended by a backslash and the name.
                            FTP subTree = new FTP(this.server, this.username, this.password, this.dir + "/" + ftpItem.ItemName, this._isSSLEncryption, this._autoDelete);
                            subTree.Credentials = this._credentials;
                            subTree.NotifyDeleteProgress = NotifyDeleteProgress;
                            subTree.LocalDirPath = this.localDirPath + "\\" + ftpItem.ItemName;
                            subTree.deleteFilesThatLocallyDontExist();
                            this.listDeletedItems.AddRange(subTree.listDeletedItems);
                        }
                    }
                    else
                    {
                        foreach (string localfilepath in files)
                        {
                            string filename = System.IO.Path.GetFileName(localfilepath);
                            if (ftpItem.ItemName == filename)
                            {
                                match = true;
                                break;
                            }
                        }
                        if (match == false)
                        {
                            this.deleteFile(ftpItem.ItemName);
                        }

                    }
                }
            }
            catch (WebException ex)
            {
                DoNotifyErrorMessage(ex.Message);
            }

        }
        /// <summary>
        /// Returns the position of the first entry whose name matches exactly, or -1 when no entry
        /// matches.
        /// </summary>
        private int indexOfFTPItem(string itemname)
        {
            foreach (FTPItem ftpItem in this.ListFTPItems)
            {
                if (ftpItem.ItemName == itemname)
                {
                    return this.ListFTPItems.IndexOf(ftpItem);
                }
            }
            return -1;
        }

        /// <summary>
        /// Mirrors Dir into localDirPath: local folders are created (CreateDirectory does nothing
        /// when the folder exists), and each remote subfolder is downloaded by a child instance
        /// before its list is merged. Local paths are joined with a backslash.
        /// </summary>
        public void downloadDirectory(string localDirPath)
        {
            try
            {
                this.ReadDir();

                foreach (FTPItem ftpItem in this.ListFTPItems)
                {
                    if (ftpItem.IsDirectory)
                    {
                        //Create Directory
                        string localsubdir = localDirPath + "\\" + ftpItem.ItemName;
                        System.IO.Directory.CreateDirectory(localsubdir);

                        //Download Subtree
                        FTP subtree = new FTP(this.server, this.username, this.password, this.dir + "/" + ftpItem.ItemName, this._isSSLEncryption, this._autoDelete);
                        subtree.Credentials = this._credentials;
                        subtree.downloadDirectory(localsubdir);
                        this.listDownloadedItems.AddRange(subtree.ListDownloadedItems);
                    }
                    else
                    {
                        this.downloadFile(ftpItem.ItemName, localDirPath + "\\" + ftpItem.ItemName);
                    }
                }


            }
            catch (WebException ex)
            {
                throw;
            }
        }
        /// <summary>
        /// check, if a directory entry is a directory
        /// </summary>
        public bool isDirectory(string directoryDetails)
        {
            bool isIt = false;
            if (directoryDetails.ToCharArray()[0] == 'd')
                isIt = true;
            else
                isIt = false;

            return isIt;
        }
        /// <summary>
        /// get size of a file
        /// </summary>
        public long getFileSize(string remoteFile)
        {
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/" + remoteFile);

                ftpReq.Method = WebRequestMethods.Ftp.GetFileSize;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                long fileSize = response.ContentLength;
                response.Close();
                return fileSize;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }

        }

        /// <summary>
        /// get sum size of all files inside the given directory (recursively)
        /// </summary>
        private long getSumFileSize(string localDirPath)
        {
            string[] files = System.IO.Directory.GetFiles(localDirPath, "*.*");
            string[] subDirs = System.IO.Directory.GetDirectories(localDirPath);
            long fsize = 0;
            foreach (string subfile in files)
            {
                System.IO.FileInfo fi = new FileInfo(subfile);
                fsize += fi.Length;
            }
            foreach (string subDir in subDirs)
            {
                fsize += this.getSumFileSize(subDir);
            }
            return fsize;
        }
        /// <summary>
        /// Each entry is appended directly to localDirPath. A null or empty list gives 0, and a
        /// missing file makes FileInfo.Length throw FileNotFoundException.
        /// </summary>
        public long getSumFileSize(List<string> files)
        {
            long fsize = 0;
            if (files != null && files.Count > 0)
            {

                foreach (string file in files)
                {
                    System.IO.FileInfo fi = new FileInfo(this.localDirPath + file);
                    fsize += fi.Length;
                }

            }
            return fsize;
        }

        /// <summary>
        /// Lists Dir/directory through a child instance. It returns true only when the child's
        /// ListFTPItems is empty, and any exception gives false. Because "." and ".." and
        /// unparsable lines never enter ListFTPItems, a folder holding only such entries counts as
        /// empty.
        /// </summary>
        public bool directoryIsEmpty(string directory)
        {
            bool result = false;
            try
            {
                FTP subTree = new FTP(this.server, this.username, this.password, this.Dir + "/" + directory, this._isSSLEncryption, this._autoDelete);
                subTree.ReadDir();
                if (subTree.ListFTPItems.Count <= 0)
                    return true;
            }
            catch (Exception ex)
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// A LIST on Dir/directory/ that gets an answer counts as existing and raises an
        /// upload-progress notice with the FolderExists text. Any exception counts as missing. An
        /// authentication error also clears KeepThreadAliveFlag through
        /// HandleAuthenticationException.
        /// </summary>
        public bool directoryExists(string directory)
        {
            bool valid = true;
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/" + directory+"/");
                ftpReq.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                response.Close();
                int threadid = Thread.CurrentThread.ManagedThreadId;
                DoNotifyUploadProgress((int)FTPGlobalVar.FileUploadProgress, (int)FTPGlobalVar.FilesTotalProgress, this.Dir + "/" + directory, FTPResources.FolderExists + ": ", threadid);
            }
            catch (Exception ex)
            {
                HandleAuthenticationException(ex, "directoryExists");
                valid = false;
            }
            return valid;
        }
        /// <summary>
        /// Returns true only for an AuthenticationException. In that case it logs the error, clears
        /// KeepThreadAliveFlag so the worker loops stop, and reports the message together with its
        /// inner exception.
        /// </summary>
        private bool HandleAuthenticationException(Exception exception, string methodName)
        {
            if (exception is AuthenticationException)
            {
                AuthenticationException a = (AuthenticationException)exception;
                Console.WriteLine("Methode " + methodName + ": AuthenticationException: " + a.Message);
                // The inner exception may be null; concatenation then adds nothing.
                Console.WriteLine("Methode " + methodName + ": AuthenticationException: " + a.InnerException);
                this.KeepThreadAliveFlag = false;
                DoNotifyErrorMessage(FTPResources.ErrorAuthentification + ": " + a.Message + "; InnerException: " + a.InnerException);
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Tests existence by starting a download of Dir/remoteFile and closing the response at
        /// once. Any exception, including a connection failure, gives false.
        /// </summary>
        public bool FileExists(string remoteFile)
        {
            try
            {
                FtpWebRequest ftpReq = CreateFTPRequest(@"ftp://" + Server + "/" + Dir + "/" + remoteFile);
                ftpReq.Method = WebRequestMethods.Ftp.DownloadFile;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                response.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Datei existiert nicht. FileExists: " + ex.Message);
                return false;
            }
            return true;
        }
    }
}
