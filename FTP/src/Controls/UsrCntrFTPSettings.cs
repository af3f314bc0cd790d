/*
 * Edits one FTP connection profile (profile name, server, user, password, directories, encryption,
 * SFTP and thread count) and re-raises each child control's change event as a public event of its
 * own. Values come in either through updateControl, which writes them into the controls once, or
 * through AddDatabindings, which ties the controls two-way to an FTPSetting. Going out,
 * createFTPSetting copies the current control values into a new FTPSetting, and the Browse and
 * Test Connection buttons both work on that copy. Two handlers keep controls in step: the
 * hide-password box sets the password mask, and the SFTP box enables or disables the encryption
 * box.
 */
using FTP.Logic;
using FTP.Resources;
using System;
using System.Windows.Forms;

namespace FTP.Controls {
    public partial class UsrCntrFTPSettings : UserControl {
        /// <summary>
        /// Backs the Icon property; when set, btnBrowse_Click hands it to the browser dialog and
        /// its window.
        /// </summary>
        private System.Drawing.Icon icon;

        /// <summary>
        /// Each of these events is raised only when it has subscribers, and the inner control that
        /// changed is passed on as sender, not this user control.
        /// </summary>
        public event EventHandler ProfilNameTextChanged;

        public event EventHandler FTPServernameTextChanged;

        public event EventHandler FTPUsernameTextChanged;

        public event EventHandler FTPPasswordTextChanged;

        public event EventHandler FTPDirectoriesTextChanged;

        public event EventHandler FTPSSLTLSEncryptionCheckedChanged;

        public event EventHandler SFTPCheckedChanged;

        public event EventHandler HidePasswordCheckedChanged;

        public event EventHandler NumThreadsSelectedIndexChanged;

        public System.Drawing.Icon Icon
        {
            get { return this.icon; }
            set { this.icon = value; }
        }

        public FTPSetting  _setting;

        public UsrCntrFTPSettings()
        {
            InitializeComponent();

            // Applies the hide-password box's starting state at run time, because CheckedChanged
            // fires only on later changes; the designer leaves the box unchecked, so this clears
            // the mask. The designer surface skips this call.
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                this.hidePassword(chkHidePassword.Checked);
            }

        }

        #region get only properties

        /// <summary>
        /// These accessors let a host relabel or read the inner controls; several of the text boxes
        /// and check boxes are also public fields.
        /// </summary>
        public Label LabelProfilname { get { return this.lblProfilname; } }

        public Label LabelServername { get { return this.lblFTPServername; } }

        public Label LabelUsername { get { return this.lblFTPUsername; } }

        public Label LabelPasswort { get { return this.lblFTPPassword; } }

        public Label LabelDirectory { get { return this.lblFTPDirectories; } }

        public Label LabelExample { get { return this.lblExample; } }

        public TextBox TextboxProfilname { get { return this.textBoxProfilName; } }

        public TextBox TextboxServername { get { return this.textBoxFTPServername; } }

        public TextBox TextboxUsername { get { return this.textBoxFTPUsername; } }

        public TextBox TextboxPasswort { get { return this.textBoxFTPPassword; } }

        public TextBox TextboxDirectory { get { return this.textBoxFTPDirectories; } }

        public CheckBox CheckboxEncryption { get { return this.chkFTPSSLTLSEncryption; } }

        public CheckBox CheckboxSFTP { get { return this.chkSFTP; } }

        public CheckBox CheckboxPassword { get { return this.chkHidePassword; } }

        public Button ButtonBrowse { get { return this.btnBrowse; } }

        public Button ButtonTestConnection { get { return this.btnTestConnection; } }

        public ComboBox ComboboxNumThreads { get { return this.cmbNumThreads; } }

        #endregion

        #region events
        private void chkHidePassword_CheckedChanged(object sender, EventArgs e)
        {
            // The mask is updated before subscribers are told, so a handler already sees the new
            // PasswordChar.
            this.hidePassword(this.chkHidePassword.Checked);
            if (this.HidePasswordCheckedChanged != null)
            {
                this.HidePasswordCheckedChanged(sender, e);
            }
        }

        /// <summary>
        /// hides or shows the password text
        /// </summary>
        /// <param name="hidePassword"></param>
        private void hidePassword(Boolean hidePassword)
        {
            if (hidePassword)
            {
                this.textBoxFTPPassword.PasswordChar = '*';
            }
            else
            {
                // A PasswordChar of '\0' turns masking off and shows the password as plain text.
                this.textBoxFTPPassword.PasswordChar = '\0';
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The browser works on a snapshot of the current values; only Directories comes back,
            // and only when the dialog ends with OK.
            var ftpBrowser = new FTP.UI.FTPBrowser(this.createFTPSetting());
            if (this.Icon != null)
            {
                ftpBrowser.Icon = this.Icon;
                ftpBrowser.BrowserWindow.Icon = this.Icon;
            }
            ftpBrowser.ShowDialog();

            if (ftpBrowser.DialogResult == DialogResult.OK)
            {
                this.textBoxFTPDirectories.Text = ftpBrowser.FTPSetting.Directories;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after its result has been read.
            ftpBrowser.Dispose();
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            String errorMsg = "";
            var ftpSet = this.createFTPSetting();
            try
            {
                // A failure can arrive in two ways: CheckConnection returns false with a message
                // in errorMsg, or it throws. Both show the same dialog with the error text in
                // brackets.
                if (ftpSet.CheckConnection(out errorMsg))
                {
                    MessageBox.Show(FTPResources.ConnectionTestPositive, FTPResources.ConnectionTest, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(FTPResources.ConnectionTestNegative1 + "\n" + FTPResources.ConnectionTestNegative2 + "\n" + "[" + errorMsg + "]", FTPResources.ConnectionTest, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(FTPResources.ConnectionTestNegative1 + "\n" + FTPResources.ConnectionTestNegative2 + "\n" + "[" + ex.Message + "]", FTPResources.ConnectionTest, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
        /// <summary>
        /// create a FTPSetting with the actual Control values
        /// </summary>
        /// <returns></returns>
        public FTPSetting createFTPSetting()
        {
            // A new object is built on every call and has no link to _setting or to any data
            // binding.
            var ftpSet = new FTPSetting();

            ftpSet.Profilname = this.textBoxProfilName.Text;
            ftpSet.Servername = this.textBoxFTPServername.Text;
            ftpSet.Username = this.textBoxFTPUsername.Text;
            ftpSet.Password = this.textBoxFTPPassword.Text;
            ftpSet.Directories = this.textBoxFTPDirectories.Text;
            ftpSet.HidePasswort = this.chkHidePassword.Checked;
            ftpSet.SSLTLSEncryption = this.chkFTPSSLTLSEncryption.Checked;
            ftpSet.SFTP = this.chkSFTP.Checked;
            try
            {
                // The combo text is parsed, so "4" gives 4. Text that is empty (no selection) or
                // not a non-negative number throws and falls back to 1.
                ftpSet.NumThreads = Convert.ToUInt32(this.cmbNumThreads.Text);
            }
            catch (Exception)
            {
                ftpSet.NumThreads = 1; // Default
            }
            return ftpSet;
        }

        public void updateControl(FTPSetting ftpSet)
        {
            // NumThreads is turned into a string so the overload below can match it against the
            // combo box items.
            this.updateControl(ftpSet.Profilname, ftpSet.Servername, ftpSet.Username, ftpSet.Password, ftpSet.Directories, ftpSet.HidePasswort, ftpSet.SSLTLSEncryption, ftpSet.SFTP, ftpSet.NumThreads.ToString());
        }

        /// <summary>
        /// adds the different databindings used for easierway between the control and the settings-object
        /// </summary>
        /// <param name="setting"></param>
        public void AddDatabindings(FTPSetting setting)
        {
            // With OnPropertyChanged, every edit writes straight back to the setting object.
            // Calling this twice for the same control property throws, because WinForms allows
            // only one binding per property.
            this.textBoxProfilName.DataBindings.Add("Text", setting, "Profilname", true, DataSourceUpdateMode.OnPropertyChanged);
            this.textBoxFTPServername.DataBindings.Add("Text", setting, "Servername", true, DataSourceUpdateMode.OnPropertyChanged);
            this.textBoxFTPUsername.DataBindings.Add("Text", setting, "Username", true, DataSourceUpdateMode.OnPropertyChanged);
            this.textBoxFTPPassword.DataBindings.Add("Text", setting, "Password", true, DataSourceUpdateMode.OnPropertyChanged);
            this.textBoxFTPDirectories.DataBindings.Add("Text", setting, "Directories", true, DataSourceUpdateMode.OnPropertyChanged);
            this.chkFTPSSLTLSEncryption.DataBindings.Add("Checked", setting, "SSLTLSEncryption", true, DataSourceUpdateMode.OnPropertyChanged);
            this.chkSFTP.DataBindings.Add("Checked", setting, "SFTP", true, DataSourceUpdateMode.OnPropertyChanged);
            this.chkHidePassword.DataBindings.Add("Checked", setting, "HidePasswort", true, DataSourceUpdateMode.OnPropertyChanged);
            // The combo box binds Text, because its items are strings while the bound property
            // is numeric; formatting is enabled so the binding converts between the two.
            this.cmbNumThreads.DataBindings.Add("Text", setting, "NumThreads", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// updates the Control Values with the Setting-Values
        /// </summary>
        public void updateControl(String profilename, String servername, String username, String password, String directories, Boolean hidePassword, Boolean ssltlsEncryption, Boolean sftp, String numThreads)
        {
            // Assigning Text or Checked raises the change handlers when the value actually
            // changes, so the public events fire during an update. The hide-password and SFTP
            // boxes also re-apply the mask and the encryption box's Enabled state.
            this.textBoxProfilName.Text = profilename;
            this.textBoxFTPServername.Text = servername;
            this.textBoxFTPUsername.Text = username;
            this.textBoxFTPPassword.Text = password;
            this.textBoxFTPDirectories.Text = directories;
            this.chkHidePassword.Checked = hidePassword;
            this.chkFTPSSLTLSEncryption.Checked = ssltlsEncryption;
            this.chkSFTP.Checked = sftp;
            // FindStringExact ignores case and returns -1 when nothing matches. For example, "12"
            // with no "12" item clears the selection, and createFTPSetting then falls back to 1.
            this.cmbNumThreads.SelectedIndex = cmbNumThreads.FindStringExact(numThreads);
        }

        #region event forwarders

        /// <summary>
        /// The forwarders below only relay the event; apart from the SFTP handler, none changes
        /// state.
        /// </summary>
        private void textBoxProfilName_TextChanged(object sender, EventArgs e)
        {
            if (this.ProfilNameTextChanged != null)
            {
                this.ProfilNameTextChanged(sender, e);
            }
        }

        private void textBoxFTPServername_TextChanged(object sender, EventArgs e)
        {
            if (this.FTPServernameTextChanged != null)
            {
                this.FTPServernameTextChanged(sender, e);
            }
        }

        private void textBoxFTPUsername_TextChanged(object sender, EventArgs e)
        {
            if (this.FTPUsernameTextChanged != null)
            {
                this.FTPUsernameTextChanged(sender, e);
            }
        }

        private void textBoxFTPPassword_TextChanged(object sender, EventArgs e)
        {
            if (this.FTPPasswordTextChanged != null)
            {
                this.FTPPasswordTextChanged(sender, e);
            }
        }

        private void textBoxFTPDirectories_TextChanged(object sender, EventArgs e)
        {
            if (this.FTPDirectoriesTextChanged != null)
            {
                this.FTPDirectoriesTextChanged(sender, e);
            }
        }

        private void chkFTPSSLTLSEncryption_CheckedChanged(object sender, EventArgs e)
        {
            if (this.FTPSSLTLSEncryptionCheckedChanged != null)
            {
                this.FTPSSLTLSEncryptionCheckedChanged(sender, e);
            }
        }
        private void chkSFTP_CheckedChanged(object sender, EventArgs e)
        {
            // While SFTP is checked the encryption box is disabled, but its Checked value stays as
            // it is and is still copied by createFTPSetting.
            this.chkFTPSSLTLSEncryption.Enabled = !this.chkSFTP.Checked;
            if (this.SFTPCheckedChanged != null)
            {
                this.SFTPCheckedChanged(sender, e);
            }
        }
        private void cmbNumThreads_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This also fires when updateControl sets SelectedIndex, including when it is set to
            // -1.
            if (this.NumThreadsSelectedIndexChanged != null)
            {
                this.NumThreadsSelectedIndexChanged(sender, e);
            }
        }
        #endregion
    }
}
