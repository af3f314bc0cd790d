using System.IO;

namespace DALogic.FileLogic
{
    /// <summary>
    /// Reads and writes whole text files (UTF-8).
    /// </summary>
    public static class TextFiles
    {
        /// <summary>
        /// Writes the text to the file, replacing it if it exists.
        /// </summary>
        public static void SaveTextFile(string fileName, string text)
        {
            File.WriteAllText(fileName, text);
        }

        /// <summary>
        /// Returns the whole text of the file.
        /// </summary>
        public static string LoadTextFile(string fileName)
        {
            return File.ReadAllText(fileName);
        }
    }
}
