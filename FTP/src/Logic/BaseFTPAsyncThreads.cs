using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Renci.SshNet;
using System.Windows;


namespace FTP.Logic
{
    /// <summary>
    /// Abstract base for SFTP transfer workers. It holds the upload and delete lists, the folder
    /// trees built from them, and up to ten threads that all run the same ThreadStart.
    /// </summary>
    public abstract class BaseFTPAsyncThreads
    {
        // from SFTPBackground - List of fullFileNames that should be directly sent.
        // (All files are normally sent specified by BaseFTP - Dir property)
        protected List<string> _listFiles;

        // from SFTPBackground - List of fullFileNames that should be directly deleted after sending.
        protected List<string> _delFiles;

        // The actual list of fullFileNames that should be directly sent.
        // This list is normally identical to "ListFiles", but is modified
        // in case that SshClient can't create the folder-tree in one step!
        protected List<ThreadItem> _listThreadItems;

        // Die List<string> "listFiles" wird in eine OwnTree-Struktur verwandelt.
        // Diese liefert dann schlußendlich die Anzahl der Ordner if ..
        protected OwnTree<ThreadItem> _folderTree;


        // The actual list of fullFileNames that should be deleted.
        // This list is normally identical to "ListDeleteFiles", but is modified
        // in case that SshClient can't create the folder-tree in one step!
        protected List<ThreadItem> _listDeleteThreadItems;

        // Die List<string> "ListDeleteFiles" wird in eine OwnTree-Struktur verwandelt.
        // Diese liefert dann schlußendlich die Anzahl der Ordner if ..
        protected OwnTree<ThreadItem> _folderDeleteTree;

        private bool _onlyUploadSelectedFiles;
        private uint _numthreads;


        protected List<Thread> threadList;

        public abstract void uploadFiles(string localDirPath, List<string> listFiles);
        public abstract void UploadAndDeleteFiles(
            string localDirPath,
            List<string> listFiles,
            List<string> listDelFiles,
            bool deleteEmptyFolders);
        public abstract void deleteFiles(
            string localDirPath,
            List<string> listDelFiles,
            bool deleteEmptyFolders);

        // The list of files that should be send.
        public List<string> ListFiles
        {
            get
            {
                return _listFiles;
            }

            set
            {
                _listFiles = value;

                // Assign a non-null list. A null list gives a null item list, which
                // CreateFolderTree then dereferences. Each assignment rebuilds both the item list
                // and the folder tree.
                _listThreadItems = CreateThreadItemList(_listFiles);
                _folderTree = CreateFolderTree(_listThreadItems);
            }
        }

        // The list of Files that should be deleted after sending.
        public List<string> ListDeleteFiles
        {
            get
            {
                return _delFiles;
            }
            set
            {
                _delFiles = value;

                // The same rule as ListFiles applies: both are rebuilt on every assignment, and
                // null is not accepted.
                _listDeleteThreadItems = CreateThreadItemList(_delFiles);
                _folderDeleteTree = CreateFolderTree(_listDeleteThreadItems);
            }
        }

        // TRUE - if only files in ListFiles should be send.
        // False - if any pending file in the local folder structure
        // should be listed as ListFiles.
        public bool OnlyUploadSelectedFiles
        {
            get
            {
                return _onlyUploadSelectedFiles;
            }
            set
            {
                _onlyUploadSelectedFiles = value;
            }
        }

        public uint NumThreads
        {
            get
            {
                return _numthreads;
            }

            set
            {
                // The allowed range is 1 to 10. threadList is created with capacity 10 to match
                // the upper bound.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("NumThreads", "The number of threads must be between 1-10.");
                }

                if (value > 10)
                {
                    throw new ArgumentOutOfRangeException("NumThreads", "The number of threads must be between 1-10.");
                }

                _numthreads = value;
            }
        }

        // provides if any thread is alive
        public bool ThreadsAreAlive
        {
            get
            {
                return checkIfAnyThreadIsAlive();
            }
        }

        public BaseFTPAsyncThreads()
        {
            NumThreads = 1;
            this.threadList = new List<Thread>(10);
        }

        /// <summary>
        /// The list is stored in the field directly, so no thread items or folder tree are built
        /// here. Assign ListFiles to get them.
        /// </summary>
        public BaseFTPAsyncThreads(List<string> listFiles, bool autoDelete)
        {
            _listFiles = listFiles;
            _onlyUploadSelectedFiles = true;
            NumThreads = 1;
            this.threadList = new List<Thread>(10);
        }

        public BaseFTPAsyncThreads(List<string> listFiles,
            List<string> delFiles,
            bool autoDelete)
        {
            // Both lists bypass their setters, so the item lists and trees stay unset until
            // ListFiles and ListDeleteFiles are assigned.
            _listFiles = listFiles;
            _delFiles = delFiles;
            _onlyUploadSelectedFiles = true; // hier sind die zu senden Dateien explizit angegeben !!
            NumThreads = 1;
            this.threadList = new List<Thread>(10);
        }

        public void CreateThreads(ThreadStart threadstart)
        {
            // Threads from an earlier call are only removed from the list, not stopped, and
            // ThreadsAreAlive no longer sees them.
            threadList.Clear();

            for (int i = 0; i < NumThreads; i++)
            {
                Thread thr = new Thread(threadstart);
                thr.Name = "Thread Nr." + i.ToString() + " of BaseFTPAsyncThreads";
                threadList.Add(thr);
            }
        }

        public void StartThreads()
        {
            if (threadList != null)
            {
                foreach (Thread thr in threadList)
                {
                    if (thr != null)
                    {
                        // A Thread can be started only once, so StartThreads must follow a fresh
                        // CreateThreads.
                        thr.Start();
                    }
                    // Staggers the starts by 20 ms per thread. The pause also happens for null
                    // entries.
                    Thread.Sleep(20);
                }
            }
        }

        public virtual void StopThreads()
        {
            if (threadList != null)
            {
                for (int i = threadList.Count - 1; i >= 0; i--)
                {
                    if (threadList[i] != null)
                    {
                        // Thread.Abort raises ThreadAbortException inside each worker. The method
                        // is virtual so derived classes can add their own cleanup.
                        threadList[i].Abort();
                    }
                }
            }
        }

        private bool checkIfAnyThreadIsAlive()
        {
            bool retval = false;
            if (threadList != null)
            {
                foreach (Thread thr in threadList)
                {
                    // Threads that are created but not yet started report IsAlive as false, so
                    // this returns false before StartThreads.
                    if (thr.IsAlive == true)
                        return true;
                }
            }

            return retval;
        }

        /// <summary>
        /// Returns null for null input, otherwise one ThreadItem per name in the same order.
        /// </summary>
        protected List<ThreadItem> CreateThreadItemList(List<string> listOfStrings)
        {
            if (listOfStrings != null)
            {
                List<ThreadItem> threadItems = new List<ThreadItem>(listOfStrings.Count);

                foreach (string fullname in listOfStrings)
                {
                    ThreadItem threadItem = new ThreadItem(fullname);
                    threadItems.Add(threadItem);
                }
                return threadItems;
            }
            return null;
        }


        /// <summary>
        /// Converts a (sorted) list of ThreadItems into a tree, by using only the .Dir-property
        /// of the ThreadItems
        /// </summary>
        /// <param name="listOfThreadItems"></param>
        /// <returns></returns>
        protected OwnTree<ThreadItem> CreateFolderTree(List<ThreadItem> listOfThreadItems)
        {
            // nur für diesen Überarbeiten wird der Pfad verwendet:
            List<ThreadItem> mylist = new List<ThreadItem>(listOfThreadItems.Count);
            foreach (ThreadItem x in listOfThreadItems)
            {
                ThreadItem ti = new ThreadItem();
                ti.Dir = x.Dir;
                ti.FolderPath = x.Dir; // = Pfad / also "\Vater\Sohn"
                mylist.Add(ti);
            }
            // Keeps one item per distinct Dir, so each folder path is processed once.
            mylist = mylist.GroupBy(x => x.Dir).Select(y => y.FirstOrDefault()).ToList();

            List<string[]> listForFolders = new List<string[]>(10);

            int maxlength = 0;
            foreach (ThreadItem item in mylist)
            {
                string localpath = item.Dir;
                // An empty Dir (files directly in the base folder) adds no folder.
                if (String.IsNullOrEmpty(localpath) == false)
                {
                    // Drops the leading separator before splitting, so "/Vater/Sohn" becomes
                    // ["Vater", "Sohn"]. Dir is expected to start with one separator character and
                    // to use '/'.
                    localpath = localpath.Substring(1);
                    string[] folders = localpath.Split('/');
                    listForFolders.Add(folders);
                    if (folders.Length > maxlength)
                        maxlength = folders.Length;
                }
            }

            OwnTree<string> ownTree = new OwnTree<string>("root");
            OwnTree<string> currentOwnTree = ownTree;
            foreach (string[] folders in listForFolders)
            {
                for (int i = 0; i < folders.Length; i++)
                {
                    // Existing nodes are reused, so "/a/b" and "/a/c" give one "a" node with
                    // children "b" and "c". Descending via Last relies on AddChild appending the
                    // new child at the end.
                    if (currentOwnTree.IndexOf(folders[i]) < 0)
                    {
                        currentOwnTree.AddChild(folders[i]);
                        currentOwnTree = currentOwnTree.Last;
                    }
                    else
                    {
                        currentOwnTree = currentOwnTree.FindByValue(folders[i]);
                    }
                }
                // Every path starts again at the root.
                currentOwnTree = ownTree;
            }

            OwnTree<ThreadItem> ownTreeThreadItem = new OwnTree<ThreadItem>(new ThreadItem { Dir = "root" }, ownTree.Count);
            OwnTree<ThreadItem> ownTreeReadyForUpload = ConvertToThreadItemTree(ownTree, ownTreeThreadItem);

            // Fills FolderPath of each node below the root with its full path. The root's FolderPath
            // stays unset.
            BackwardsFolderPath(ownTreeReadyForUpload);

            return ownTreeReadyForUpload;
        }

        /// <summary>
        /// Each ThreadItem has a "Dir"-field. Dir refers to a string that has the local folder
        /// that only contains the folder name of its parent-node. The OwnTree is used to determine
        /// if there are folders missing that need to be created seperately to avoid UPLOAD exceptions.
        /// In the tree, the Dir-Fields are checked backwards, starting at the very parent node, the root.
        /// During this search the entire Dir-Path is again created and stored in the FolderPath-Field.
        /// Starting at the root, the parent-nodes are always traversed, beginning from parents with index = 0.
        /// </summary>
        /// <param name="ot"></param>
        private void BackwardsFolderPath(OwnTree<ThreadItem> ot)
        {
            // Depth-first: each child's path is set before its own children are visited.
            for (int i = 0; i < ot.Count; i++)
            {
                OwnTree<ThreadItem> otChild = ot.GetChild(i);
                otChild.Value.FolderPath = BuildFolderPath(otChild);
                if (otChild.Count > 0)
                {
                    BackwardsFolderPath(otChild);
                }
            }
        }

        private string BuildFolderPath(OwnTree<ThreadItem> ot)
        {
            string retval = "";

            // The root has no parent and contributes "", so its "root" value never enters a path.
            // Vater with child Sohn gives "/Vater/Sohn".
            if (ot.Parent != null)
            {
                retval = BuildFolderPath(ot.Parent) + "/";
                retval += ot.Value.Dir;
            }

            return retval;
        }

        /// <summary>
        /// Mirrors stringTree into threaditmTree in the same child order, setting only Dir. Returns
        /// threaditmTree itself.
        /// </summary>
        private OwnTree<ThreadItem> ConvertToThreadItemTree(OwnTree<string> stringTree, OwnTree<ThreadItem> threaditmTree)
        {
            for (int i = 0; i < stringTree.Count; i++)
            {
                ThreadItem tItem = new ThreadItem();
                OwnTree<string> oTc = stringTree.GetChild(i);
                tItem.Dir = oTc.Value;

                threaditmTree.AddChild(tItem);

                if (oTc.Count > 0)
                {
                    OwnTree<ThreadItem> oTI = threaditmTree.Last;
                    ConvertToThreadItemTree(oTc, oTI);
                }
            }
            return threaditmTree;
        }

        /// <summary>
        /// In case that NumThreads is greater than the number of folders to be uploaded,
        /// set adapt back the nums of Threads to the number of folders. Otherwise the
        /// DeleteOnlyFunktion would delete all files in the local folder, although only
        /// specified files should be selected.
        /// The resulting value can be used to temporarily. Change the number of NumThreads back
        /// to its original value after the entire procedure is finished.
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        protected uint AdaptNumThread(int count)
        {
            // Returns the previous value so the caller can restore it. Caps NumThreads at count:
            // 4 threads and a count of 2 give 2, and 4 is returned. A count of 0 leaves NumThreads
            // as it is, since the setter accepts no fewer than 1 thread.
            uint retval = _numthreads;
            if (count > 0 && NumThreads > count)
            {
                NumThreads = (uint)count;
            }
            return retval;
        }

    }
}
