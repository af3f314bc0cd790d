namespace FTP.Controls {
    partial class UsrCntrFTPSettings {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsrCntrFTPSettings));
            this.lblProfilname = new System.Windows.Forms.Label();
            this.textBoxProfilName = new System.Windows.Forms.TextBox();
            this.chkFTPSSLTLSEncryption = new System.Windows.Forms.CheckBox();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.lblExample = new System.Windows.Forms.Label();
            this.lblFTPDirectories = new System.Windows.Forms.Label();
            this.textBoxFTPDirectories = new System.Windows.Forms.TextBox();
            this.chkHidePassword = new System.Windows.Forms.CheckBox();
            this.textBoxFTPUsername = new System.Windows.Forms.TextBox();
            this.textBoxFTPPassword = new System.Windows.Forms.TextBox();
            this.textBoxFTPServername = new System.Windows.Forms.TextBox();
            this.lblFTPPassword = new System.Windows.Forms.Label();
            this.lblFTPUsername = new System.Windows.Forms.Label();
            this.lblFTPServername = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.chkSFTP = new System.Windows.Forms.CheckBox();
            this.cmbNumThreads = new System.Windows.Forms.ComboBox();
            this.lblNumThreads = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblProfilname
            // 
            resources.ApplyResources(this.lblProfilname, "lblProfilname");
            this.lblProfilname.Name = "lblProfilname";
            // 
            // textBoxProfilName
            // 
            resources.ApplyResources(this.textBoxProfilName, "textBoxProfilName");
            this.textBoxProfilName.Name = "textBoxProfilName";
            this.textBoxProfilName.TextChanged += new System.EventHandler(this.textBoxProfilName_TextChanged);
            // 
            // chkFTPSSLTLSEncryption
            // 
            resources.ApplyResources(this.chkFTPSSLTLSEncryption, "chkFTPSSLTLSEncryption");
            this.chkFTPSSLTLSEncryption.Checked = true;
            this.chkFTPSSLTLSEncryption.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFTPSSLTLSEncryption.Name = "chkFTPSSLTLSEncryption";
            this.chkFTPSSLTLSEncryption.UseVisualStyleBackColor = true;
            this.chkFTPSSLTLSEncryption.CheckedChanged += new System.EventHandler(this.chkFTPSSLTLSEncryption_CheckedChanged);
            // 
            // btnTestConnection
            // 
            resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // lblExample
            // 
            resources.ApplyResources(this.lblExample, "lblExample");
            this.lblExample.Name = "lblExample";
            // 
            // lblFTPDirectories
            // 
            resources.ApplyResources(this.lblFTPDirectories, "lblFTPDirectories");
            this.lblFTPDirectories.Name = "lblFTPDirectories";
            // 
            // textBoxFTPDirectories
            // 
            resources.ApplyResources(this.textBoxFTPDirectories, "textBoxFTPDirectories");
            this.textBoxFTPDirectories.Name = "textBoxFTPDirectories";
            this.textBoxFTPDirectories.TextChanged += new System.EventHandler(this.textBoxFTPDirectories_TextChanged);
            // 
            // chkHidePassword
            // 
            resources.ApplyResources(this.chkHidePassword, "chkHidePassword");
            this.chkHidePassword.Name = "chkHidePassword";
            this.chkHidePassword.UseVisualStyleBackColor = true;
            this.chkHidePassword.CheckedChanged += new System.EventHandler(this.chkHidePassword_CheckedChanged);
            // 
            // textBoxFTPUsername
            // 
            resources.ApplyResources(this.textBoxFTPUsername, "textBoxFTPUsername");
            this.textBoxFTPUsername.Name = "textBoxFTPUsername";
            this.textBoxFTPUsername.TextChanged += new System.EventHandler(this.textBoxFTPUsername_TextChanged);
            // 
            // textBoxFTPPassword
            // 
            resources.ApplyResources(this.textBoxFTPPassword, "textBoxFTPPassword");
            this.textBoxFTPPassword.Name = "textBoxFTPPassword";
            this.textBoxFTPPassword.TextChanged += new System.EventHandler(this.textBoxFTPPassword_TextChanged);
            // 
            // textBoxFTPServername
            // 
            resources.ApplyResources(this.textBoxFTPServername, "textBoxFTPServername");
            this.textBoxFTPServername.Name = "textBoxFTPServername";
            this.textBoxFTPServername.TextChanged += new System.EventHandler(this.textBoxFTPServername_TextChanged);
            // 
            // lblFTPPassword
            // 
            resources.ApplyResources(this.lblFTPPassword, "lblFTPPassword");
            this.lblFTPPassword.Name = "lblFTPPassword";
            // 
            // lblFTPUsername
            // 
            resources.ApplyResources(this.lblFTPUsername, "lblFTPUsername");
            this.lblFTPUsername.Name = "lblFTPUsername";
            // 
            // lblFTPServername
            // 
            resources.ApplyResources(this.lblFTPServername, "lblFTPServername");
            this.lblFTPServername.Name = "lblFTPServername";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // chkSFTP
            // 
            resources.ApplyResources(this.chkSFTP, "chkSFTP");
            this.chkSFTP.Name = "chkSFTP";
            this.chkSFTP.UseVisualStyleBackColor = true;
            this.chkSFTP.CheckedChanged += new System.EventHandler(this.chkSFTP_CheckedChanged);
            // 
            // cmbNumThreads
            // 
            this.cmbNumThreads.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNumThreads.FormattingEnabled = true;
            this.cmbNumThreads.Items.AddRange(new object[] {
            resources.GetString("cmbNumThreads.Items"),
            resources.GetString("cmbNumThreads.Items1"),
            resources.GetString("cmbNumThreads.Items2"),
            resources.GetString("cmbNumThreads.Items3"),
            resources.GetString("cmbNumThreads.Items4"),
            resources.GetString("cmbNumThreads.Items5"),
            resources.GetString("cmbNumThreads.Items6"),
            resources.GetString("cmbNumThreads.Items7"),
            resources.GetString("cmbNumThreads.Items8"),
            resources.GetString("cmbNumThreads.Items9")});
            resources.ApplyResources(this.cmbNumThreads, "cmbNumThreads");
            this.cmbNumThreads.Name = "cmbNumThreads";
            this.cmbNumThreads.SelectedIndexChanged += new System.EventHandler(this.cmbNumThreads_SelectedIndexChanged);
            // 
            // lblNumThreads
            // 
            resources.ApplyResources(this.lblNumThreads, "lblNumThreads");
            this.lblNumThreads.Name = "lblNumThreads";
            // 
            // UsrCntrFTPSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblNumThreads);
            this.Controls.Add(this.cmbNumThreads);
            this.Controls.Add(this.chkSFTP);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblProfilname);
            this.Controls.Add(this.textBoxProfilName);
            this.Controls.Add(this.chkFTPSSLTLSEncryption);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.lblExample);
            this.Controls.Add(this.lblFTPDirectories);
            this.Controls.Add(this.textBoxFTPDirectories);
            this.Controls.Add(this.chkHidePassword);
            this.Controls.Add(this.textBoxFTPUsername);
            this.Controls.Add(this.textBoxFTPPassword);
            this.Controls.Add(this.textBoxFTPServername);
            this.Controls.Add(this.lblFTPPassword);
            this.Controls.Add(this.lblFTPUsername);
            this.Controls.Add(this.lblFTPServername);
            this.Name = "UsrCntrFTPSettings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblProfilname;
        private System.Windows.Forms.Button btnTestConnection;
        private System.Windows.Forms.Label lblExample;
        private System.Windows.Forms.Label lblFTPDirectories;
        private System.Windows.Forms.Label lblFTPPassword;
        private System.Windows.Forms.Label lblFTPUsername;
        private System.Windows.Forms.Label lblFTPServername;
        private System.Windows.Forms.Button btnBrowse;
        public System.Windows.Forms.TextBox textBoxProfilName;
        public System.Windows.Forms.CheckBox chkFTPSSLTLSEncryption;
        public System.Windows.Forms.TextBox textBoxFTPDirectories;
        public System.Windows.Forms.CheckBox chkHidePassword;
        public System.Windows.Forms.TextBox textBoxFTPUsername;
        public System.Windows.Forms.TextBox textBoxFTPPassword;
        public System.Windows.Forms.TextBox textBoxFTPServername;
        public System.Windows.Forms.CheckBox chkSFTP;
        private System.Windows.Forms.ComboBox cmbNumThreads;
        private System.Windows.Forms.Label lblNumThreads;
    }
}
