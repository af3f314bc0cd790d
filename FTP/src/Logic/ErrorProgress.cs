namespace FTP.Logic
{
    public class ErrorProgress
    {
        public string ErrorMassege { get; set; }

        /// <summary>
        /// Stores the given message unchanged; null is accepted as well.
        /// </summary>
        public ErrorProgress(string errorMessage)
        {
            ErrorMassege = errorMessage;
        }
    }
}
