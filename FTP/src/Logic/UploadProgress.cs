/*
 * Holds the progress of an upload: a value for the current file, a total value, the file's full
 * and short names, free text and a thread ID.
 */
namespace FTP.Logic
{
    public class UploadProgress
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

        public string Shortfilename
        {
            get;
            set;
        }

        public string text
        {
            get;
            set;
        }

        public int ThreadID
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a new object with all six properties copied, so later changes to either object
        /// leave the other unchanged.
        /// </summary>
        public UploadProgress Clone()
        {
            return new UploadProgress()
            {
                FileProgress = this.FileProgress,
                TotalProgress = this.TotalProgress,
                filename = this.filename,
                Shortfilename = this.Shortfilename,
                text = this.text,
                ThreadID = this.ThreadID,
            };
        }
    }
}
