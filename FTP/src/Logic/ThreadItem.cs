/*
 * Describes one file job shared with worker threads: the file path, the folder derived from it, a
 * free FolderPath and a processing status. Setting File also sets Dir, so Dir follows the last
 * File set unless Dir is assigned afterwards. The status field is volatile, so its reads and
 * writes are not cached per thread and need no lock. New items and ResetStatusToOpen set it to
 * open.
 */
using System;
using System.IO;

namespace FTP.Logic
{
    public class ThreadItem
    {
        private string _file;
        private string _dir;
        private string _folderPath;
        private volatile ProcessStatus status;

        public string File
        {
            get { return _file; }
            set
            {
                _file = value;
                // Dir is built from a '/' form of the path, while File keeps the original
                // separators. For example, on Windows 'C:\data\docs\a.txt' gives Dir
                // 'C:/data/docs'.
                string normalizedPath = _file.Replace(Path.DirectorySeparatorChar, '/');
                string fileName = System.IO.Path.GetFileName(_file);

                // Only the last "/" plus the file name is cut, so a folder whose name starts with
                // the file name stays. Without that ending the path is kept as it is.
                int pos = normalizedPath.LastIndexOf("/" + fileName);
                _dir = pos >= 0 ? normalizedPath.Remove(pos) : normalizedPath;
            }
        }

        public string Dir
        {
            get
            {
                return _dir;
            }
            set
            {
                _dir = value;
            }
        }

        public string FolderPath
        {
            get
            {
                return _folderPath;
            }
            set
            {
                _folderPath = value;
            }
        }

        public ProcessStatus Status
        {
            get { return status; }
            set
            {
                status = value;
            }
        }

        /// <summary>
        /// File and Dir stay null with this constructor until they are set.
        /// </summary>
        public ThreadItem()
        {
            status = ProcessStatus.open;
        }

        public ThreadItem(string file)
        {
            // Goes through the File setter, so Dir is derived here as well.
            File = file;
            status = ProcessStatus.open;
        }

        public void ResetStatusToOpen()
        {
            status = ProcessStatus.open;
        }
    }
}
