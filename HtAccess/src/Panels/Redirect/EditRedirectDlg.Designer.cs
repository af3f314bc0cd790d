namespace HtAccess.Panels.Redirect
{
    partial class EditRedirectDlg
    {
        #region Fields

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelSourceUrl;
        private System.Windows.Forms.TextBox textSourceUrl;
        private System.Windows.Forms.Label labelTargetUrl;
        private System.Windows.Forms.TextBox textTargetUrl;
        private System.Windows.Forms.Label labelRedirectType;
        private System.Windows.Forms.ComboBox comboRedirectType;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        #endregion Controls

        #endregion Fields

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Designer

        /// <summary>
        /// Designer layout. Cancel closes through its DialogResult; OK goes through buttonOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRedirectDlg));
            this.labelSourceUrl = new System.Windows.Forms.Label();
            this.textSourceUrl = new System.Windows.Forms.TextBox();
            this.labelTargetUrl = new System.Windows.Forms.Label();
            this.textTargetUrl = new System.Windows.Forms.TextBox();
            this.labelRedirectType = new System.Windows.Forms.Label();
            this.comboRedirectType = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSourceUrl
            // 
            resources.ApplyResources(this.labelSourceUrl, "labelSourceUrl");
            this.labelSourceUrl.Name = "labelSourceUrl";
            // 
            // textSourceUrl
            // 
            resources.ApplyResources(this.textSourceUrl, "textSourceUrl");
            this.textSourceUrl.Name = "textSourceUrl";
            // 
            // labelTargetUrl
            // 
            resources.ApplyResources(this.labelTargetUrl, "labelTargetUrl");
            this.labelTargetUrl.Name = "labelTargetUrl";
            // 
            // textTargetUrl
            // 
            resources.ApplyResources(this.textTargetUrl, "textTargetUrl");
            this.textTargetUrl.Name = "textTargetUrl";
            // 
            // labelRedirectType
            // 
            resources.ApplyResources(this.labelRedirectType, "labelRedirectType");
            this.labelRedirectType.Name = "labelRedirectType";
            // 
            // comboRedirectType
            // 
            resources.ApplyResources(this.comboRedirectType, "comboRedirectType");
            this.comboRedirectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRedirectType.FormattingEnabled = true;
            this.comboRedirectType.Items.AddRange(new object[] {
            resources.GetString("comboRedirectType.Items"),
            resources.GetString("comboRedirectType.Items1")});
            this.comboRedirectType.Name = "comboRedirectType";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // EditRedirectDlg
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboRedirectType);
            this.Controls.Add(this.labelRedirectType);
            this.Controls.Add(this.textTargetUrl);
            this.Controls.Add(this.labelTargetUrl);
            this.Controls.Add(this.textSourceUrl);
            this.Controls.Add(this.labelSourceUrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditRedirectDlg";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
