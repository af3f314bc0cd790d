/*
 * Holds the 0 to 100 percentage of one running transfer; the connector updates one instance per
 * transfer.
 */
namespace FTP.Logic.SFTPLogic.SFTPTasks
{
    public class FileProgress
    {
        private int _currentPercentage;
     
        public int CurrentPercentage
        {
            get { return _currentPercentage; }
            set { _currentPercentage = value; }
        }
    }
}
