using FTP.Resources;
using FTP.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;

namespace FTP.UIWPF
{
    /// <summary>
    /// Logica di interazione per ConnectionSettings.xaml
    /// </summary>
    public partial class ConnectionSettings : Window, IConnectionsSettingService
    {
        /// <summary>
        /// The view model calls back into this window through IConnectionsSettingService, so the
        /// window owns both the view model and its service link.
        /// </summary>
        ConnectionSettingViewModel viewModel;
        public ConnectionSettings()
        {
            InitializeComponent();

            viewModel = new ConnectionSettingViewModel();
            // Set the service before binding, so any command the view model runs already has a
            // window to ask.
            viewModel.ConnectionsSettingService = this;
            
            this.DataContext = viewModel;
        }

        #region Event Methods
        private void treeViewProfiles_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A direct cast: the tree must only hold FTPSetting items, or this throws.
            Logic.FTPSetting f = (Logic.FTPSetting)treeViewProfiles.SelectedItem;
            this.usrCntrFTPSettingWPF1.FTPSetting = f;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Create new FTP Profile
        /// </summary>
        /// <param name="fTPSetting"></param>
        public void NewFTPProfile(Logic.FTPSetting fTPSetting)
        {
            // Selecting the new profile raises SelectionChanged, which loads it into the settings
            // control before editing is enabled.
            this.treeViewProfiles.SelectedItem = fTPSetting;
            EditFTPProfile(true);
            
            // choose profile name by default
            this.usrCntrFTPSettingWPF1.textProfileName.Focus();
            this.usrCntrFTPSettingWPF1.textProfileName.SelectAll();
        }
        /// <summary>
        /// Theis method is called by view model to ask user interface if he is just about to delete this FTP profile
        /// </summary>
        /// <returns></returns>
        public bool WarningDeleteFTPProfile()
        {
            // The default button is No, so Enter or Escape keeps the profile.
            string messageBoxText = FTPResources.DeleteFTPProfile1;
            string caption = FTPResources.DeleteFTPProfile2;
            if (MessageBox.Show(this, messageBoxText, caption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Yes)
            { return true; }
            else { return false; }
        }
        /// <summary>
        /// This method is called by view model to enable or disable editing of the settings
        /// </summary>
        /// <param name="isEditing"></param>
        public void EditFTPProfile(bool isEditing)
        {
            this.groupBoxSettings.IsEnabled = isEditing;
        }
        /// <summary>
        /// This method is called from view model to ask if window is closable
        /// </summary>
        /// <returns>returns if user wants to save changes or not</returns>
        public bool WarningClosingWindow()
        {
            string messageBoxText = FTPResources.SaveChanges1;
            string caption = FTPResources.SaveChanges2;
            // Here the default is Yes, so dismissing with Enter saves the changes.
            if (MessageBox.Show(this, messageBoxText, caption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            { return true; }
            else { return false; }
        }
        /// <summary>
        /// Event Window closing of view model
        /// </summary>
        public void ClosingWindow()
        {
            Close();
        }
        #endregion

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The view model decides on saving here; the event is never cancelled, so the window
            // closes after this returns.
            viewModel.ExecuteClosing();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Selecting the first profile only after rendering makes the tree raise
            // SelectionChanged once its items exist; an empty list leaves no profile selected.
            if (this.treeViewProfiles.Items.Count > 0)
            {
                this.treeViewProfiles.SelectedItem = this.treeViewProfiles.Items[0];
            }

        }
    }
}
