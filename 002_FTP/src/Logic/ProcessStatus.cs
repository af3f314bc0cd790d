using System.Windows.Forms;

namespace FTP.Logic {
    /// <summary>
    /// Processing state of an item: not started, running, or finished.
    /// </summary>
    public enum ProcessStatus
        {
            open,
            inprogress,
            done
        }
}
