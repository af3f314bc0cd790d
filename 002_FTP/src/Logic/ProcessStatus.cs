using System.Windows.Forms;

namespace FTP.Logic {
    /// <summary>
    /// Processing state of an item: not started, running, finished, or other (counted as busy).
    /// </summary>
    public enum ProcessStatus
        {
            open,
            inprogress,
            done,
            other
        }
}
