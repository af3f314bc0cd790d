/*
 * Holds upload progress as static values shared across the process: the current file's name and
 * progress, the overall progress and an upload count. FTPAsyncClass resets the total progress and
 * the count to zero before each upload.
 */
namespace FTP.Logic
{
    public static class FTPGlobalVar
    {
        #region Properties
        private static double fileUploadProgress;
        private static string fileUploadName;
        private static double filesTotalProgress;
        private static long uploadDone;

        public static double FileUploadProgress
        {
            get { return fileUploadProgress; }
            set { fileUploadProgress = value; }
        }

        public static string FileUploadName
        {
            get { return fileUploadName; }
            set { fileUploadName = value; }
        }

        public static double FilesTotalProgress
        {
            get { return filesTotalProgress; }
            set { filesTotalProgress = value; }
        }
        public static long UploadDone { get => uploadDone; set => uploadDone = value; }
        #endregion
    }
}
