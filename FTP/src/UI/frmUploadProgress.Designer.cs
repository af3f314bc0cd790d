namespace FTP.UI
{
    partial class frmUploadProgress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUploadProgress));
            this.usrCntrUploadProgress1 = new FTP.Controls.UsrCntrUploadProgress();
            this.SuspendLayout();
            // 
            // usrCntrUploadProgress1
            // 
            resources.ApplyResources(this.usrCntrUploadProgress1, "usrCntrUploadProgress1");
            this.usrCntrUploadProgress1.AutoStart = false;
            this.usrCntrUploadProgress1.ButtonCloseVisible = true;
            this.usrCntrUploadProgress1.ButtonStartStopVisible = true;
            this.usrCntrUploadProgress1.CloseAfterUpload = false;
            this.usrCntrUploadProgress1.FTPSetting = null;
            this.usrCntrUploadProgress1.LocalFilePath = null;
            this.usrCntrUploadProgress1.Name = "usrCntrUploadProgress1";
            this.usrCntrUploadProgress1.ShowTotalProgress = true;
            this.usrCntrUploadProgress1.ButtonCloseClicked += new System.EventHandler(this.usrCntrUploadProgress1_ButtonCloseClicked);
            // 
            // frmUploadProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.usrCntrUploadProgress1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUploadProgress";
            this.Shown += new System.EventHandler(this.frmUploadProgress_Shown);
            this.ResumeLayout(false);

        }

        #endregion

        private FTP.Controls.UsrCntrUploadProgress usrCntrUploadProgress1;
    }
}
