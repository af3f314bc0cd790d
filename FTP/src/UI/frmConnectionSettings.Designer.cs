namespace FTP.UI
{
    partial class frmConnectionSettings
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConnectionSettings));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewProfiles = new System.Windows.Forms.TreeView();
            this.groupBoxFTPConnectionSettings = new System.Windows.Forms.GroupBox();
            this.usrCntrFTPSettings = new FTP.Controls.UsrCntrFTPSettings();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOkay = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolBtnNewConnection = new System.Windows.Forms.ToolStripButton();
            this.toolBtnEditConnection = new System.Windows.Forms.ToolStripButton();
            this.toolBtnCopyConnection = new System.Windows.Forms.ToolStripButton();
            this.toolBtnDeleteConnection = new System.Windows.Forms.ToolStripButton();
            this.contextMenuForTreeNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newFTPProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editFTPProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyFTPProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteFTPProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBoxFTPConnectionSettings.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuForTreeNode.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.treeViewProfiles);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxFTPConnectionSettings);
            this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
            this.splitContainer1.Panel2.Controls.Add(this.btnOkay);
            // 
            // treeViewProfiles
            // 
            resources.ApplyResources(this.treeViewProfiles, "treeViewProfiles");
            this.treeViewProfiles.HideSelection = false;
            this.treeViewProfiles.Name = "treeViewProfiles";
            this.treeViewProfiles.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewProfiles_AfterSelect);
            // 
            // groupBoxFTPConnectionSettings
            // 
            resources.ApplyResources(this.groupBoxFTPConnectionSettings, "groupBoxFTPConnectionSettings");
            this.groupBoxFTPConnectionSettings.Controls.Add(this.usrCntrFTPSettings);
            this.groupBoxFTPConnectionSettings.Name = "groupBoxFTPConnectionSettings";
            this.groupBoxFTPConnectionSettings.TabStop = false;
            // 
            // usrCntrFTPSettings
            // 
            resources.ApplyResources(this.usrCntrFTPSettings, "usrCntrFTPSettings");
            this.usrCntrFTPSettings.Icon = null;
            this.usrCntrFTPSettings.Name = "usrCntrFTPSettings";
            this.usrCntrFTPSettings.ProfilNameTextChanged += new System.EventHandler(this.usrCntrFTPSettings_ProfilNameTextChanged);
            this.usrCntrFTPSettings.FTPServernameTextChanged += new System.EventHandler(this.usrCntrFTPSettings_FTPServernameTextChanged);
            this.usrCntrFTPSettings.FTPUsernameTextChanged += new System.EventHandler(this.usrCntrFTPSettings_FTPUsernameTextChanged);
            this.usrCntrFTPSettings.FTPPasswordTextChanged += new System.EventHandler(this.usrCntrFTPSettings_FTPPasswordTextChanged);
            this.usrCntrFTPSettings.FTPDirectoriesTextChanged += new System.EventHandler(this.usrCntrFTPSettings_FTPDirectoriesTextChanged);
            this.usrCntrFTPSettings.FTPSSLTLSEncryptionCheckedChanged += new System.EventHandler(this.usrCntrFTPSettings_FTPSSLTLSEncryptionCheckedChanged);
            this.usrCntrFTPSettings.SFTPCheckedChanged += new System.EventHandler(this.usrCntrFTPSettings_SFTPCheckedChanged);
            this.usrCntrFTPSettings.HidePasswordCheckedChanged += new System.EventHandler(this.usrCntrFTPSettings_HidePasswordCheckedChanged);
            this.usrCntrFTPSettings.NumThreadsSelectedIndexChanged += new System.EventHandler(this.usrCntrFTPSettings_NumThreadsSelectedIndexChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOkay
            // 
            resources.ApplyResources(this.btnOkay, "btnOkay");
            this.btnOkay.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBtnNewConnection,
            this.toolBtnEditConnection,
            this.toolBtnCopyConnection,
            this.toolBtnDeleteConnection});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolBtnNewConnection
            // 
            resources.ApplyResources(this.toolBtnNewConnection, "toolBtnNewConnection");
            this.toolBtnNewConnection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBtnNewConnection.Name = "toolBtnNewConnection";
            this.toolBtnNewConnection.Click += new System.EventHandler(this.toolBtnNewConnection_Click);
            // 
            // toolBtnEditConnection
            // 
            resources.ApplyResources(this.toolBtnEditConnection, "toolBtnEditConnection");
            this.toolBtnEditConnection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBtnEditConnection.Name = "toolBtnEditConnection";
            this.toolBtnEditConnection.Click += new System.EventHandler(this.toolBtnEditConnection_Click);
            // 
            // toolBtnCopyConnection
            // 
            resources.ApplyResources(this.toolBtnCopyConnection, "toolBtnCopyConnection");
            this.toolBtnCopyConnection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBtnCopyConnection.Image = global::FTP.Properties.Resources.copy;
            this.toolBtnCopyConnection.Name = "toolBtnCopyConnection";
            this.toolBtnCopyConnection.Click += new System.EventHandler(this.toolBtnCopyConnection_Click);
            // 
            // toolBtnDeleteConnection
            // 
            resources.ApplyResources(this.toolBtnDeleteConnection, "toolBtnDeleteConnection");
            this.toolBtnDeleteConnection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBtnDeleteConnection.Name = "toolBtnDeleteConnection";
            this.toolBtnDeleteConnection.Click += new System.EventHandler(this.toolBtnDeleteConnection_Click);
            // 
            // contextMenuForTreeNode
            // 
            resources.ApplyResources(this.contextMenuForTreeNode, "contextMenuForTreeNode");
            this.contextMenuForTreeNode.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuForTreeNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFTPProfileToolStripMenuItem,
            this.editFTPProfileToolStripMenuItem,
            this.copyFTPProfileToolStripMenuItem,
            this.deleteFTPProfileToolStripMenuItem});
            this.contextMenuForTreeNode.Name = "contextMenuStrip1";
            // 
            // newFTPProfileToolStripMenuItem
            // 
            resources.ApplyResources(this.newFTPProfileToolStripMenuItem, "newFTPProfileToolStripMenuItem");
            this.newFTPProfileToolStripMenuItem.Name = "newFTPProfileToolStripMenuItem";
            this.newFTPProfileToolStripMenuItem.Click += new System.EventHandler(this.newFTPProfileToolStripMenuItem_Click);
            // 
            // editFTPProfileToolStripMenuItem
            // 
            resources.ApplyResources(this.editFTPProfileToolStripMenuItem, "editFTPProfileToolStripMenuItem");
            this.editFTPProfileToolStripMenuItem.Name = "editFTPProfileToolStripMenuItem";
            this.editFTPProfileToolStripMenuItem.Click += new System.EventHandler(this.editFTPProfileToolStripMenuItem_Click);
            // 
            // copyFTPProfileToolStripMenuItem
            // 
            resources.ApplyResources(this.copyFTPProfileToolStripMenuItem, "copyFTPProfileToolStripMenuItem");
            this.copyFTPProfileToolStripMenuItem.Name = "copyFTPProfileToolStripMenuItem";
            this.copyFTPProfileToolStripMenuItem.Click += new System.EventHandler(this.copyFTPProfileToolStripMenuItem_Click);
            // 
            // deleteFTPProfileToolStripMenuItem
            // 
            resources.ApplyResources(this.deleteFTPProfileToolStripMenuItem, "deleteFTPProfileToolStripMenuItem");
            this.deleteFTPProfileToolStripMenuItem.Name = "deleteFTPProfileToolStripMenuItem";
            this.deleteFTPProfileToolStripMenuItem.Click += new System.EventHandler(this.deleteFTPProfileToolStripMenuItem_Click);
            // 
            // frmConnectionSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.MaximizeBox = false;
            this.Name = "frmConnectionSettings";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBoxFTPConnectionSettings.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuForTreeNode.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBoxFTPConnectionSettings;
        private System.Windows.Forms.Button btnOkay;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TreeView treeViewProfiles;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolBtnNewConnection;
        private System.Windows.Forms.ToolStripButton toolBtnEditConnection;
        private System.Windows.Forms.ToolStripButton toolBtnDeleteConnection;
        private System.Windows.Forms.ToolStripButton toolBtnCopyConnection;
        private System.Windows.Forms.ContextMenuStrip contextMenuForTreeNode;
        private System.Windows.Forms.ToolStripMenuItem newFTPProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editFTPProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyFTPProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteFTPProfileToolStripMenuItem;
        private FTP.Controls.UsrCntrFTPSettings usrCntrFTPSettings;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
