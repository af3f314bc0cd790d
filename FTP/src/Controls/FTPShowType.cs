using System.Windows.Forms;
using FTP.Logic;

namespace FTP.Controls {
    /// <summary>
    /// Selects which entries are displayed.
    /// </summary>
    public enum FTPShowType {
        /// <summary>
        /// Displays all files
        /// </summary>
        FilesOnly,
        /// <summary>
        /// Displays all directories
        /// </summary>
        DirsOnly,
        /// <summary>
        /// Displays all files and directories
        /// </summary>
        DirsAndFiles,
    }

}
