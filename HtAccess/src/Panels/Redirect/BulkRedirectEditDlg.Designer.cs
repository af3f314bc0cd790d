namespace HtAccess.Panels.Redirect
{
    partial class BulkRedirectEditDlg
    {
        #region Fields

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelRedirectType;
        private System.Windows.Forms.ComboBox comboRedirectType;
        private System.Windows.Forms.Label labelSourceUrls;
        private System.Windows.Forms.TextBox textSourceUrls;
        private System.Windows.Forms.Label labelTargetUrls;
        private System.Windows.Forms.TextBox textTargetUrls;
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
        /// Designer layout. The texts take Enter as a line break, so the dialog has no accept
        /// button; Cancel closes through its DialogResult, OK goes through buttonOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BulkRedirectEditDlg));
            this.labelRedirectType = new System.Windows.Forms.Label();
            this.comboRedirectType = new System.Windows.Forms.ComboBox();
            this.labelSourceUrls = new System.Windows.Forms.Label();
            this.textSourceUrls = new System.Windows.Forms.TextBox();
            this.labelTargetUrls = new System.Windows.Forms.Label();
            this.textTargetUrls = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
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
            // labelSourceUrls
            // 
            resources.ApplyResources(this.labelSourceUrls, "labelSourceUrls");
            this.labelSourceUrls.Name = "labelSourceUrls";
            // 
            // textSourceUrls
            // 
            resources.ApplyResources(this.textSourceUrls, "textSourceUrls");
            this.textSourceUrls.AcceptsReturn = true;
            this.textSourceUrls.Multiline = true;
            this.textSourceUrls.Name = "textSourceUrls";
            this.textSourceUrls.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textSourceUrls.WordWrap = false;
            // 
            // labelTargetUrls
            // 
            resources.ApplyResources(this.labelTargetUrls, "labelTargetUrls");
            this.labelTargetUrls.Name = "labelTargetUrls";
            // 
            // textTargetUrls
            // 
            resources.ApplyResources(this.textTargetUrls, "textTargetUrls");
            this.textTargetUrls.AcceptsReturn = true;
            this.textTargetUrls.Multiline = true;
            this.textTargetUrls.Name = "textTargetUrls";
            this.textTargetUrls.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textTargetUrls.WordWrap = false;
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
            // BulkRedirectEditDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textTargetUrls);
            this.Controls.Add(this.labelTargetUrls);
            this.Controls.Add(this.textSourceUrls);
            this.Controls.Add(this.labelSourceUrls);
            this.Controls.Add(this.comboRedirectType);
            this.Controls.Add(this.labelRedirectType);
            this.MinimizeBox = false;
            this.Name = "BulkRedirectEditDlg";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
