/*
 * Lets the user pick an FTP profile, browse to a target folder, name the output file and upload a
 * local file, acting as the service interface that its view model calls back into. The view model
 * drives commands and bindings, while this window holds the file state and the controls. Setters
 * for FileName, LocalFile and IsFileNameEditable notify the view model so that bound values and
 * the upload command's enabled state refresh. After an upload, FileName and CurrentFolder hold the
 * uploaded name and the browser's folder for the caller to read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using FTP.Controls;
using FTP.Logic;
using FTP.Resources;
using FTP.ViewModel;

namespace FTP.UIWPF
{
    /// <summary>
    /// Interaction logic for FTPFileUploadDialog.xaml
    /// </summary>
    public partial class FTPFileUploadDialog : Window,FTPFileUploadDialogViewModel.IFTPFileUploadDialog
    {
        private FTPFileUploadDialogViewModel viewModel;
        private FTP.Controls.FTPShowType _showType = FTP.Controls.FTPShowType.DirsAndFiles;
        private bool _autoCloseAfterUpload = false;
        /// <summary>
        /// Stays empty until an upload completes, unless a caller sets CurrentFolder.
        /// </summary>
        private string _currentFolder = "";
        private string _localFile = "";
        private string _fileName = "";
        private bool _isFileNameEditable = false;


        public bool AutoCloseAfterUpload {
            set
            {
                this._autoCloseAfterUpload = value;
            }
            get
            {
                return _autoCloseAfterUpload;
            }
        }
        public string FtpProfileID 
        {
            set
            {
                viewModel.SelectItem(value);
            }
            get
            {
                // Reads UniqueID from the view model's selected profile, so a profile must be
                // selected.
                return viewModel.SelectedFTPSettingItem.UniqueID;
            }
        }
        public string CurrentFolder
        {
            set
            {
                this._currentFolder = value;
            }
            get
            {
                return _currentFolder;
            }
        }
        public string LocalFile {
            set
            {
                this._localFile = value;
                viewModel.UploadCommand.RaiseCanExecuteChanged();
            }
            get
            {
                return _localFile;
            }
        }
        public string FileName 
        {
            set
            {
                this._fileName = value;
                // Raising a change for FTPFileUploadService makes bindings that go through this
                // window, as the view model's service, re-read their values.
                this.viewModel.NotifyPropertyChanged("FTPFileUploadService");
                viewModel.UploadCommand.RaiseCanExecuteChanged();
            }
            get
            {
                return _fileName;
            }
        }
        public bool IsFileNameEditable
        {
            set
            {
                _isFileNameEditable = value;
                this.viewModel.NotifyPropertyChanged("FTPFileUploadService");
            }
            get
            {
                return _isFileNameEditable;
            }
        }
        public FTPFileUploadDialog()
        {
            
            // The view model is created, with this window as its service, before
            // InitializeComponent builds the XAML controls and their bindings.
            viewModel = new FTPFileUploadDialogViewModel();
            viewModel.FTPFileUploadService = this;
            this.DataContext = viewModel;
            InitializeComponent();

        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {

        }

        #region FTPFileUploadService implementation

        public void ShowFTPAccountsDialog()
        {
            ConnectionSettings cs = new ConnectionSettings();
            cs.Owner = this;
            cs.ShowDialog();
        }

        public void ConnectFTPServer()
        {

            // Does nothing unless the profile list has a selected FTPSetting; otherwise the
            // browser is pointed at that profile.
            if (cmbFTPProfiles.Items.Count > 0)
            {
                if (cmbFTPProfiles.SelectedItem != null)
                {
                    if (cmbFTPProfiles.SelectedItem is FTPSetting)
                    {
                        FTPSetting ftpSetting = (FTPSetting)cmbFTPProfiles.SelectedItem;
                        usrCntrFTPBrowser1.FTPSetting = ftpSetting;

                    }
                }

            }
        }

        public void DoUpload()
        {

            // An empty name shows an error and stops before any file or network work.
            if (txtOutputFileName.Text == "")
            {
                System.Windows.MessageBox.Show(FTPResources.PleaseEnterAFileName, FTPResources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (cmbFTPProfiles.SelectedItem != null)
            {
                if (cmbFTPProfiles.SelectedItem is FTPSetting)
                {
                    FTPSetting ftpSetting = (FTPSetting)cmbFTPProfiles.SelectedItem;
                    // Example: with _localFile C:\out\a.pdf and b.pdf typed, newFile becomes
                    // C:\out\b.pdf, the file is copied there, overwriting any existing file, and
                    // _localFile switches to the copy. If the typed name is unchanged, no copy is
                    // made. If the local file does not exist, the method does nothing further.
                    var localFilePath = System.IO.Path.GetDirectoryName(this._localFile);
                    if (System.IO.File.Exists(this._localFile))
                    {
                        string newFile =System.IO.Path.Combine(localFilePath, txtOutputFileName.Text);
                        if (newFile != this._localFile)
                        {
                            System.IO.File.Copy(_localFile, newFile, true);
                            _localFile = newFile;
                        }
                        // The progress window is set to start on its own and close after
                        // uploading, and ShowDialog blocks, so the lines below run only after it
                        // has closed.
                        UploadProgress upProgress = new UploadProgress(ftpSetting, newFile);
                        upProgress.Owner = this;
                        upProgress.ButtonStartStopVisible = false;
                        upProgress.ButtonCloseVisible = true;
                        upProgress.CloseAfterUpload = true;
                        upProgress.AutoStart = true;
                        upProgress.ShowTotalProgress = true;
                        upProgress.ShowDialog();
                        usrCntrFTPBrowser1.FTPSetting = ftpSetting;
                        MessageBox.Show(FTPResources.Document_exported_to_FTP_server, FTPResources.Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        this._fileName = txtOutputFileName.Text;
                        this._currentFolder = usrCntrFTPBrowser1.CurrentFolder;
                        // The dialog closes only when AutoCloseAfterUpload is set; otherwise it
                        // stays open for another upload.
                        if (_autoCloseAfterUpload)
                        {
                            this.Close();
                        }
                    }
                    

                }
            }

        }
        #endregion
    }
}
