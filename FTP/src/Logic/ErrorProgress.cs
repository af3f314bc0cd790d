/*
 * Holds one error message, given to the constructor and still settable afterwards.
 */
namespace FTP.Logic
{
    public class ErrorProgress
    {
        public string ErrorMessage { get; set; }

        public ErrorProgress(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }
    }
}
