/*
 * Shows the WPF FTP browser control in a window. The constructor stores the setting and display
 * options, binds the window to the setting and copies all of them onto the control. A text box
 * mirrors the setting's Directories value and is refreshed whenever the control reports a
 * directory or selection change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FTP.ControlsWPF;
using FTP.Logic;
using FTP.ViewModel;

namespace FTP.UIWPF
{
    /// <summary>
    /// Interaction logic for FTPBrowser.xaml
    /// </summary>
    public partial class FTPBrowser : Window
    {
        public FTPSetting FTPSetting { get; set; }
        public FTPShowType FTPShowType { get; set; }
        public bool ShowFileSize { get; set; }
        public bool ShowPermissions { get; set; }


        public FTPBrowser(FTPSetting ftpSetting, FTPShowType fTPShowType, bool showFileSize, bool showPermissions)
        {
            InitializeComponent();
            this.FTPSetting = ftpSetting;
            this.FTPShowType = fTPShowType;
            this.ShowFileSize = showFileSize;
            this.ShowPermissions = showPermissions;
            this.DataContext = FTPSetting;
            this.UsrCntrFTPBrowser1.FTPShowType = FTPShowType;
            this.UsrCntrFTPBrowser1.ShowFileSize = ShowFileSize;
            this.UsrCntrFTPBrowser1.ShowPermissions = ShowPermissions;
            this.UsrCntrFTPBrowser1.FTPSetting = FTPSetting;
            // The setting passed in must be non-null, since its Directories value is read here to
            // seed the path box.
            textFolderPath.Text = FTPSetting.Directories;
        }

        private void UsrCntrFTPBrowser1_DirChanged(object sender, EventArgs e)
        {
            textFolderPath.Text = UsrCntrFTPBrowser1.FTPSetting.Directories;
        }

        private void UsrCntrFTPBrowser1_SelectionChanged(object sender, EventArgs e)
        {
            textFolderPath.Text = UsrCntrFTPBrowser1.FTPSetting.Directories;
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and returns true to the
            // caller.
            this.DialogResult = true;
        }

    }
}
