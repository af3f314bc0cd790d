/*
 * Describes one entry of a server listing: its name, whether it is a directory, and its size, plus
 * optional permissions and an image path.
 */
namespace FTP.Logic
{
    public class FTPItem
    {
        #region Properties

        private string itemname;
        private bool isDirectory;
        private ulong size;
        private PermissionsHandler permission;

        /// <summary>
        /// Permission and ImagePath are not set here and stay null until assigned.
        /// </summary>
        public FTPItem(string itemname, bool isDirectory, ulong size)
        {
            this.itemname = itemname;
            this.isDirectory = isDirectory;
            this.size = size;
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public bool IsDirectory
        {
            get { return isDirectory; }
            set { isDirectory = value; }
        }

        public ulong Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Directories show "[Dir]" whatever Size holds, and files show the plain number, so a file
        /// with Size 2048 gives "2048".
        /// </summary>
        public string SizeStr
        {
            get
            {
                if (IsDirectory)
                {
                    return "[Dir]";
                }
                else
                {
                    return size.ToString();
                }
            }
        }

        public PermissionsHandler Permission
        {
            get { return permission; }
            set { permission = value; }
        }


        public string ImagePath { get; set; }

        #endregion
    }
}
