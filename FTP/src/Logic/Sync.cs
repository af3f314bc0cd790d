/*
 * Decides which files under a local root must be sent to a server and which remote files removed,
 * by comparing hash lists. The constructor scans the root recursively into SyncItems keyed by
 * their path relative to the root. It writes them as an XML hash file '.sync' in the root,
 * downloads the server's '.sync' into '.remotesync', and compares the two lists. The order
 * matters, because the comparison reads the freshly written local file. ListUploadFiles and
 * ListDeleteFiles expose the results as relative paths. Static helpers list files and folders
 * recursively and compare byte hashes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;

namespace FTP.Logic
{
    public class Sync
    {
        /// <summary>
        /// Local items from the scan, each with a ShortPath relative to the root and a HashString.
        /// </summary>
        List<SyncItem> listSyncItems;
        /// <summary>
        /// Entries read from the downloaded hash file.
        /// </summary>
        List<RemoteSyncItem> listRemoteSyncItems;

        List<String> listUploadFiles;
        List<String> listDeleteFiles;

        public List<String> ListUploadFiles
        {
            get
            {
                return listUploadFiles;
            }
        }

        public List<String> ListDeleteFiles
        {
            get
            {
                return listDeleteFiles;
            }
        }

        private string _rootPath;
        private string _remotefilepath;
        /// <summary>
        /// Both names begin with a backslash so they can be appended to the root and compared with
        /// ShortPath values, which begin with the separator too, as in '\.sync'.
        /// </summary>
        private const string hashFileName = @"\.sync";
        private const string hashFileRemoteName = @"\.remotesync";
        private FTPSetting _ftpSettings;

        public Sync(string rootPath, FTPSetting ftpSettings)
        {
            _ftpSettings = ftpSettings;
            _rootPath = rootPath;
            _remotefilepath = _rootPath + hashFileRemoteName;
            listSyncItems = new List<SyncItem>(1000);
            listRemoteSyncItems = new List<RemoteSyncItem>(1000);
            listUploadFiles = new List<String>(1000);
            listDeleteFiles = new List<String>(50);
            // The scan runs before SaveHashFile, so a '.sync' or '.remotesync' left in the root is
            // included in listSyncItems. The comparisons skip those two names.
            CreateSyncItemList(_rootPath);
            SaveHashFile();
            CreateUploadAndDeleteLists();
        }

        /// <summary>
        /// Writes &lt;xml&gt;&lt;info&gt;&lt;version/&gt;&lt;/info&gt;&lt;content&gt; followed by
        /// one SyncItem element, holding ShortPath and HashValue, per local item. Any existing
        /// '.sync' is replaced.
        /// </summary>
        public void SaveHashFile()
        {
            try
            {

                XmlDocument xmlDoc = new XmlDocument();

                // Create the root element
                XmlElement root = xmlDoc.CreateElement("xml");
                XmlElement infoElement = xmlDoc.CreateElement("info");
                XmlElement versionElement = xmlDoc.CreateElement("version");
                versionElement.InnerText = "SyncFile V1.0";
                infoElement.AppendChild(versionElement);
                root.AppendChild(infoElement);


                //add hash items
                XmlElement contentEl = xmlDoc.CreateElement("content");

                foreach (SyncItem sitm in listSyncItems)
                {
                    XmlElement item = xmlDoc.CreateElement("SyncItem");
                    contentEl.AppendChild(item);
                    XmlElement spath = xmlDoc.CreateElement("ShortPath");
                    spath.InnerText = sitm.ShortPath;
                    item.AppendChild(spath);
                    XmlElement hash = xmlDoc.CreateElement("HashValue");
                    hash.InnerText = sitm.HashString;
                    item.AppendChild(hash);
                }


                root.AppendChild(contentEl);

                // Append the root element to the XML document
                xmlDoc.AppendChild(root);

                // Write the XML document out to a file.
                xmlDoc.Save(_rootPath + hashFileName);

            }
            catch (Exception ex)
            {
                Console.WriteLine("Fehler beim Speichern der Synchronisierungsdatei SaveHashFile: " + ex.Message);
                throw;
            }
        }

        private void CreateUploadAndDeleteLists()
        {

            // DownloadHashFile swallows download errors, so a missing or unreachable server file
            // simply leads to the else branch.
            DownloadHashFile();

            if (File.Exists(_remotefilepath))
            {
                LoadHashFile();
                CompareLocalWithRemoteItems();
                CompareRemoteWithLocalItems();

                // The downloaded copy is deleted once compared, so it does not stay in the root.
                File.Delete(_remotefilepath);
            }
            else
            {
                // Without a remote hash file everything is uploaded: '\.sync' first, then every
                // local file except the two hash files. ListDeleteFiles stays empty.
                listUploadFiles.Clear();
                listUploadFiles.Add(hashFileName);
                foreach (SyncItem sitm in listSyncItems)
                {
                    if (sitm.ShortPath != hashFileName && sitm.ShortPath != hashFileRemoteName)
                    {
                        listUploadFiles.Add(sitm.ShortPath);
                    }
                }
            }

        }

        private void CompareLocalWithRemoteItems()
        {
            listUploadFiles.Clear();

            SyncItem remfile = new SyncItem(_remotefilepath);
            SyncItem localfile = new SyncItem(_rootPath + hashFileName);

            // If both hash files hash alike, nothing has changed and the upload list stays empty.
            // Otherwise '\.sync' is queued first.
            if (localfile.HashString != remfile.HashString)
            {
                listUploadFiles.Add(hashFileName);
                foreach (SyncItem sitm in listSyncItems)
                {
                    if (sitm.ShortPath != hashFileName && sitm.ShortPath != hashFileRemoteName)
                    {
                        // A linear lookup by exact, case-sensitive ShortPath, so the comparison
                        // costs local items times remote items.
                        RemoteSyncItem rmitm = (from remsitem in listRemoteSyncItems
                                                where remsitem.ShortPath == sitm.ShortPath
                                                select remsitem).FirstOrDefault();

                        // Example: local '\a.txt' with hash X and '\b.txt' with hash Y against
                        // remote '\a.txt' with hash X gives the uploads '\.sync' and '\b.txt'.
                        if (rmitm == null)
                        {
                            listUploadFiles.Add(sitm.ShortPath);
                            continue;
                        }

                        if (sitm.HashString != rmitm.HashString)
                        {
                            listUploadFiles.Add(sitm.ShortPath);
                        }
                    }
                }
            }
        }

        private void CompareRemoteWithLocalItems()
        {

            listDeleteFiles.Clear();


            SyncItem remfile = new SyncItem(_remotefilepath);
            SyncItem localfile = new SyncItem(_rootPath + hashFileName);


            if (localfile.HashString != remfile.HashString)
            {
                // Runs only when the hash files differ. Remote entries with no local ShortPath
                // match, such as a remote '\old.txt' that is missing locally, go to
                // ListDeleteFiles.
                foreach (RemoteSyncItem rmitm in listRemoteSyncItems)
                {
                    if (rmitm.ShortPath != hashFileName && rmitm.ShortPath != hashFileRemoteName)
                    {
                        SyncItem sitem = (from loc in listSyncItems
                                          where loc.ShortPath == rmitm.ShortPath
                                          select loc).FirstOrDefault();

                        if (sitem == null)
                        {
                            listDeleteFiles.Add(rmitm.ShortPath);
                        }

                    }
                }
            }
        }

        public void LoadHashFile()
        {
            try
            {
                var doc = new XmlDocument();
                // A null resolver stops XmlDocument from fetching external resources, such as a
                // DTD named in the file.
                doc.XmlResolver = null;
                doc.Load(_remotefilepath);
                // Elements are found by tag name anywhere in the file. A SyncItem missing
                // ShortPath or HashValue leaves that property unset.
                var list = doc.GetElementsByTagName("SyncItem");

                foreach (XmlNode node in list)
                {

                    RemoteSyncItem ritem = new RemoteSyncItem();
                    XmlElement spath = node["ShortPath"];
                    if (spath != null)
                    {
                        ritem.ShortPath = spath.InnerText;
                    }
                    XmlElement hash = node["HashValue"];
                    if (hash != null)
                    {
                        ritem.HashString = hash.InnerText;
                    }

                    listRemoteSyncItems.Add(ritem);
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine("Fehler beim Auslesen der Synchronisierungsdatei LoadHashFile: " + ex.Message);
                throw;
            }

        }

        public bool UploadHashFile(string file)
        {

            return false;
        }

        private void DownloadHashFile()
        {
            try
            {
                // With no settings nothing is downloaded, and any '.remotesync' already in the
                // root is what gets compared.
                if (_ftpSettings != null)
                {
                    FTP ftp = new FTP(_ftpSettings);

                    // Substring(1) drops the leading backslash, so the server-side name is
                    // '.sync'.
                    ftp.downloadFile(hashFileName.Substring(1), _remotefilepath);
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine("Download Synchronisierungs-Datei vom Server DownloadHashFile(): " + ex.ToString());
            }

        }

        private void CreateSyncItemList(string path)
        {
            String[] strFiles = Directory.GetFiles(path);
            String[] strDirs = Directory.GetDirectories(path);


            try
            {
                foreach (string file in strFiles)
                {

                    // ShortPath is the full path minus the root. For example, root 'C:\data' and
                    // file 'C:\data\sub\a.txt' give '\sub\a.txt'. With a root that ends in a
                    // separator, the leading backslash would be missing and would no longer match
                    // the hash-file names.
                    int rootCount = _rootPath.Length;
                    int count = file.Length - rootCount;
                    string fname = file.Substring(rootCount, count);

                    SyncItem sitm = new SyncItem(file);
                    sitm.ShortPath = fname;
                    listSyncItems.Add(sitm);
                }

                foreach (string dir in strDirs)
                {
                    // The recursion keeps _rootPath as the base, so paths stay relative to the top
                    // folder.
                    CreateSyncItemList(dir);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Sync.cs: CreateSyncItemList: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Returns full paths, depth first, with each folder's own files before those of its
        /// subfolders.
        /// </summary>
        static public List<String> CreateFileList(string path)
        {
            List<String> ret = new List<string>(100);
            String[] strFiles = Directory.GetFiles(path);
            String[] strDirs = Directory.GetDirectories(path);

            try
            {
                foreach (string file in strFiles)
                {
                    ret.Add(file);
                }

                foreach (string dir in strDirs)
                {
                    ret.AddRange(CreateFileList(dir));
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine("Sync.cs: CreateFileList: " + ex.Message);
                throw;
            }

            return ret;

        }

        static public List<String> CreateDirList(string path)
        {
            List<String> ret = new List<string>(100);
            String[] strDirs = Directory.GetDirectories(path);

            try
            {
                // Each folder is added before its subfolders, giving pre-order.
                foreach (string dir in strDirs)
                {
                    ret.Add(dir);
                    ret.AddRange(CreateDirList(dir));
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Sync.cs: CreateDirList: " + ex.Message);
                throw;
            }

            return ret;

        }

        static public List<String> CreateFileListWithoutPath(string path)
        {
            List<String> l = CreateFileList(path);
            List<String> ret = new List<string>(l.Count);
            foreach (string item in l)
            {
                // Cuts the length of path from each entry; for example, 'C:\x' and 'C:\x\y\z.txt'
                // give '\y\z.txt'.
                ret.Add(item.Substring(path.Length));
            }
            return ret;
        }

        static public List<String> CreateDirListWithoutPath(string path)
        {
            List<String> l = CreateDirList(path);
            List<String> ret = new List<string>(l.Count);

            foreach (string item in l)
            {
                ret.Add(item.Substring(path.Length));
            }
            return ret;
        }

        /// <summary>
        /// True only when the lengths match and every byte matches, and two empty arrays count as
        /// equal. The loop stops at the first differing byte.
        /// </summary>
        static public bool CompareHashes(byte[] hash1, byte[] hash2)
        {
            bool ret = false;

            if (hash1.Length == hash2.Length)
            {
                int i = 0;
                while (i < hash1.Length && hash1[i] == hash2[i])
                {
                    i++;
                }

                if (i == hash1.Length)
                {
                    ret = true;
                }
            }

            return ret;
        }
    }
}
