using System.IO;

namespace DALogic.FileLogic
{
    /// <summary>
    /// File system helpers.
    /// </summary>
    public static class FileSystem
    {
        /// <summary>
        /// Deletes a folder with all files and folders below it.
        /// </summary>
        /// <param name="dir">The folder to delete.</param>
        public static void DeleteDirectory(string dir)
        {
            Directory.Delete(dir, true);
        }
    }
}
