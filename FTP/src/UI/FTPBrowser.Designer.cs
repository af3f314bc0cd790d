namespace FTP.UI
{
    partial class FTPBrowser
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTPBrowser));
            this.btnOkay = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.textFolderPath = new System.Windows.Forms.TextBox();
            this.usrCntrFTPBrowser = new FTP.Controls.UsrCntrFTPBrowser();
            this.SuspendLayout();
            // 
            // btnOkay
            // 
            resources.ApplyResources(this.btnOkay, "btnOkay");
            this.btnOkay.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.UseVisualStyleBackColor = true;
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // textFolderPath
            // 
            resources.ApplyResources(this.textFolderPath, "textFolderPath");
            this.textFolderPath.Name = "textFolderPath";
            // 
            // usrCntrFTPBrowser
            // 
            resources.ApplyResources(this.usrCntrFTPBrowser, "usrCntrFTPBrowser");
            this.usrCntrFTPBrowser.FTPSetting = null;
            this.usrCntrFTPBrowser.Icon = null;
            this.usrCntrFTPBrowser.MultiSelectItem = false;
            this.usrCntrFTPBrowser.Name = "usrCntrFTPBrowser";
            this.usrCntrFTPBrowser.ShowFileSize = false;
            this.usrCntrFTPBrowser.ShowType = FTP.Controls.FTPShowType.DirsOnly;
            this.usrCntrFTPBrowser.DirChanged += new System.EventHandler(this.usrCntrFTPBrowser_DirChanged);
            this.usrCntrFTPBrowser.SelectionChanged += new System.EventHandler(this.usrCntrFTPBrowser_SelectionChanged);
            // 
            // FTPBrowser
            // 
            this.AcceptButton = this.btnOkay;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.usrCntrFTPBrowser);
            this.Controls.Add(this.textFolderPath);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOkay);
            this.MaximizeBox = false;
            this.Name = "FTPBrowser";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnOkay;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox textFolderPath;
        private FTP.Controls.UsrCntrFTPBrowser usrCntrFTPBrowser;
    }
}
