using System.Windows.Forms;

namespace FTP.Logic {
    /// <summary>
    /// Processing state of an item: not started, running, finished, or other (counted as busy;
    /// an upload item the server refused for good is set to it, so it is not taken again).
    /// </summary>
    public enum ProcessStatus
        {
            open,
            inprogress,
            done,
            other
        }
}
