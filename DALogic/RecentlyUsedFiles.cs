using System;
using System.Collections.Generic;
using System.IO;

namespace DALogic
{
    /// <summary>
    /// The most recently used project files, newest first and without doubles, kept in a text
    /// file in the user's application data folder under <see cref="AppName"/>.
    /// </summary>
    public class RecentlyUsedFiles
    {
        #region Fields

        private const string FILENAME = "RecentlyUsedFiles.txt";
        private const int MAX_FILES = 10;

        private static RecentlyUsedFiles _instance;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The name of the folder that holds the list; set by the program at start.
        /// </summary>
        public static string AppName { get; set; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Returns the one shared instance.
        /// </summary>
        public static RecentlyUsedFiles GetInstance()
        {
            if (_instance == null)
            {
                _instance = new RecentlyUsedFiles();
            }
            return _instance;
        }

        /// <summary>
        /// Puts the file at the top of the list, removes an older entry of it and keeps at most
        /// ten files.
        /// </summary>
        /// <param name="fileName">The project file.</param>
        public void AddProject(string fileName)
        {
            string listFile = GetListPath();
            List<string> files = new List<string>();
            if (File.Exists(listFile))
            {
                files.AddRange(File.ReadAllLines(listFile));
            }

            files.RemoveAll(f => f.Trim().Length == 0 || string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase));
            files.Insert(0, fileName);
            if (files.Count > MAX_FILES)
            {
                files.RemoveRange(MAX_FILES, files.Count - MAX_FILES);
            }
            File.WriteAllLines(listFile, files);
        }

        #endregion Public methods

        #region Private methods

        private static string GetListPath()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppName);
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, FILENAME);
        }

        #endregion Private methods
    }
}
