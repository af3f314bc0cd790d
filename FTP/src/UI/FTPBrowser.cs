/*
 * Shows a folder-only FTP browser dialog whose text box mirrors the directory of the setting being
 * browsed. The given setting is loaded into the embedded control. Each directory or selection
 * change replaces the form's setting with the control's current one, so FTPSetting holds the last
 * browsed directory.
 */
using System;
using System.Windows.Forms;
using FTP.Controls;
using FTP.Logic;

namespace FTP.UI
{
    public partial class FTPBrowser : Form
    {
        private FTPSetting ftpSetting;
        public FTPSetting FTPSetting
        {
            get { return ftpSetting;  }
            set { ftpSetting = value; }
        }

        public UsrCntrFTPBrowser BrowserWindow
        {
            get { return usrCntrFTPBrowser; }
        }    

        /// <summary>
        /// Leaves the setting null and reads nothing from a server.
        /// </summary>
        public FTPBrowser()
        {
            InitializeComponent();
        }

        public FTPBrowser(FTP.Logic.FTPSetting _ftpSetting)
        {
            InitializeComponent();

            // The setting must not be null, because its Directories value is read straight away.
            ftpSetting = _ftpSetting;
            textFolderPath.Text = ftpSetting.Directories;
            usrCntrFTPBrowser.ReadFromFTPServer(ftpSetting);
        }

        private void btnOkay_Click(object sender, EventArgs e)
        {

        }

        private void usrCntrFTPBrowser_DirChanged(object sender, EventArgs e)
        {
            ftpSetting = usrCntrFTPBrowser.FTPSetting;
            textFolderPath.Text = ftpSetting.Directories;
        }

        private void usrCntrFTPBrowser_SelectionChanged(object sender, EventArgs e)
        {
            ftpSetting = usrCntrFTPBrowser.FTPSetting;
            textFolderPath.Text = ftpSetting.Directories;
        }
    }
}
