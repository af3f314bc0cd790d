/*
 * Holds the progress of a deletion: a value for the current file, a total value, and the file
 * name.
 */
namespace FTP.Logic
{
    public class DeleteProgress
    {
        public int FileProgress
        {
            get;
            set;
        }

        public int TotalProgress
        {
            get;
            set;
        }

        public string filename
        {
            get;
            set;
        }
    }
}
