/*
 * Edits saved FTP connection profiles in a tree beside a settings panel. Profiles load once in the
 * constructor, and each one becomes a child of a single root node whose Tag holds the profile's
 * UniqueID. GetSelectedFTPSetting maps the selected node back to its profile, and every edit, copy
 * and delete handler goes through it. Field edits in the settings control are written straight
 * into the selected profile and saved at once. The settings panel stays disabled until New or Edit
 * unlocks it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FTP.Controls;
using FTP.Logic;

namespace FTP.UI
{
	public partial class frmConnectionSettings : Form
	{
		/// <summary>
		/// Root of the tree; its Tag is null, and only its direct children stand for profiles.
		/// </summary>
		private TreeNode rootNode;
		private ManageProfiles ftpProfiles;
		public ManageProfiles FTPProfiles
        {
			get { return ftpProfiles;  }
			set { ftpProfiles = value; }
        }
		/// <summary>
		/// Looked up on each read, so it follows the current tree selection and is null when the
		/// root or nothing is selected.
		/// </summary>
		public FTPSetting SelectedFTPSetting
        {
			get { return GetSelectedFTPSetting();  }
        }
		public frmConnectionSettings()
		{
			InitializeComponent();

			// Starts locked so that no field can be edited before New or Edit is used.
			groupBoxFTPConnectionSettings.Enabled = false;
			ftpProfiles = new ManageProfiles();
			ftpProfiles.LoadProfiles();

			FillTreeView();
		}

		void FillTreeView()
        {
			// Image index 0 is the root icon and 1 the profile icon, matching the index pairs
			// passed to the TreeNode constructors below.
			ImageList imageList = new ImageList();
			imageList.Images.Add(Properties.Resources.server_to_client);
			imageList.Images.Add(Properties.Resources.server_out);
			this.treeViewProfiles.ImageList = imageList;

			this.rootNode = new TreeNode(Resources.FTPResources.FTPProfiles, 0, 0);
			this.rootNode.Tag = null;
			this.treeViewProfiles.Nodes.Add(rootNode);

			// With no profiles, only the root node is added and it stays collapsed.
			if(ftpProfiles.FTPProfiles.Count > 0)
            {
				foreach(FTPSetting ftpsetting in ftpProfiles.FTPProfiles)
                {
					TreeNode treeNode = new TreeNode(ftpsetting.Profilname, 1, 1);
					// The UniqueID in Tag is the only link from a node back to its profile; the
					// node text is just the display name.
					treeNode.Tag = ftpsetting.UniqueID;
					treeNode.ContextMenuStrip = contextMenuForTreeNode;
					rootNode.Nodes.Add(treeNode);
				}

				rootNode.Expand();
			}
        }

        private void toolBtnNewConnection_Click(object sender, EventArgs e)
        {
			groupBoxFTPConnectionSettings.Enabled = true;
			// The new profile must end up last in the list, because the next step takes the last
			// entry.
			ftpProfiles.CreateNewFTPSetting();

			AddNewTreeNodeUsingLastProfile();
		}

		/// <summary>
		/// Serves both New and Copy and assumes the profile to show is the last one in the list.
		/// The node is added before it is selected, so AfterSelect, which the selection fires, can
		/// already find the profile by its Tag. The name box is then focused and its text selected,
		/// so typing replaces the name.
		/// </summary>
		private void AddNewTreeNodeUsingLastProfile()
        {
			TreeNode treeNode = new TreeNode(ftpProfiles.FTPProfiles.Last().Profilname, 1, 1);
			treeNode.Tag = ftpProfiles.FTPProfiles.Last().UniqueID;
			treeNode.ContextMenuStrip = contextMenuForTreeNode;
			rootNode.Nodes.Add(treeNode);
			rootNode.Expand();
			treeViewProfiles.SelectedNode = treeNode;
			usrCntrFTPSettings.updateControl(ftpProfiles.FTPProfiles.Last());
			usrCntrFTPSettings.TextboxProfilname.Focus();
			usrCntrFTPSettings.TextboxProfilname.SelectAll();
		}

        private void toolBtnDeleteConnection_Click(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();

			if(ftpSetting != null)
            {
				// The setting came from the selected node, so that node is the one removed after
				// the profile, and the shortened list is then saved.
				ftpProfiles.FTPProfiles.Remove(ftpSetting);
				treeViewProfiles.SelectedNode.Remove();
				ftpProfiles.SaveProfiles();
			}
        }

        private void treeViewProfiles_AfterSelect(object sender, TreeViewEventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			if(ftpSetting != null)
            {
				usrCntrFTPSettings.TextboxProfilname.Text = ftpSetting.Profilname;
				usrCntrFTPSettings.TextboxServername.Text = ftpSetting.Servername;
				usrCntrFTPSettings.TextboxUsername.Text = ftpSetting.Username;
				usrCntrFTPSettings.TextboxPasswort.Text = ftpSetting.Password;
				usrCntrFTPSettings.TextboxDirectory.Text = ftpSetting.Directories;
				usrCntrFTPSettings.CheckboxEncryption.Checked = ftpSetting.SSLTLSEncryption;
				usrCntrFTPSettings.CheckboxSFTP.Checked = ftpSetting.SFTP;
				usrCntrFTPSettings.CheckboxPassword.Checked = ftpSetting.HidePasswort;
				usrCntrFTPSettings.ComboboxNumThreads.Text = ftpSetting.NumThreads.ToString();
            }
			else
            {
				// Reached for the root or when no node is selected: the fields are blanked, the
				// thread count is reset to "1" and the panel is locked again.
				usrCntrFTPSettings.updateControl("", "", "", "", "", false, false, false, "1");

				groupBoxFTPConnectionSettings.Enabled = false;
			}
        }

		private FTPSetting GetSelectedFTPSetting()
        {
			FTPSetting ftpSetting = null;
			TreeNode selectedNode = treeViewProfiles.SelectedNode;
			// A node counts only if its parent is the root, so the root itself yields null; Find
			// also yields null when no profile has the node's UniqueID.
			if (selectedNode != null && selectedNode.Parent == rootNode)
			{
				ftpSetting = ftpProfiles.FTPProfiles.Find(x => x.UniqueID == (string)selectedNode.Tag);

				return ftpSetting;
			}
			else
				return ftpSetting;
		}

        private void toolBtnEditConnection_Click(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			// Only unlocks the panel, since AfterSelect has already shown the values.
			if(ftpSetting != null)
				groupBoxFTPConnectionSettings.Enabled = true;
        }

        private void usrCntrFTPSettings_ProfilNameTextChanged(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			if (ftpSetting != null)
            {
				// The node text follows the name box, so the tree shows the new name while it is
				// typed; each keystroke saves all profiles.
				ftpSetting.Profilname = usrCntrFTPSettings.TextboxProfilname.Text;
				this.treeViewProfiles.SelectedNode.Text = ftpSetting.Profilname;
				ftpProfiles.SaveProfiles();
			}
        }

        private void usrCntrFTPSettings_FTPServernameTextChanged(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			if (ftpSetting != null)
			{
				ftpSetting.Servername = usrCntrFTPSettings.TextboxServername.Text;
				ftpProfiles.SaveProfiles();
			}
		}

        private void usrCntrFTPSettings_FTPUsernameTextChanged(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			if (ftpSetting != null)
			{
				ftpSetting.Username = usrCntrFTPSettings.TextboxUsername.Text;
				ftpProfiles.SaveProfiles();
			}
		}

        private void usrCntrFTPSettings_FTPPasswordTextChanged(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			if (ftpSetting != null)
			{
				ftpSetting.Password = usrCntrFTPSettings.TextboxPasswort.Text;
				ftpProfiles.SaveProfiles();
			}
		}

        private void usrCntrFTPSettings_FTPDirectoriesTextChanged(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			if (ftpSetting != null)
			{
				ftpSetting.Directories = usrCntrFTPSettings.TextboxDirectory.Text;
				ftpProfiles.SaveProfiles();
			}
		}

        private void usrCntrFTPSettings_FTPSSLTLSEncryptionCheckedChanged(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			if (ftpSetting != null)
			{
				ftpSetting.SSLTLSEncryption = usrCntrFTPSettings.CheckboxEncryption.Checked;
				ftpProfiles.SaveProfiles();
			}
		}

        private void usrCntrFTPSettings_SFTPCheckedChanged(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			if (ftpSetting != null)
			{
				ftpSetting.SFTP = usrCntrFTPSettings.CheckboxSFTP.Checked;
				ftpProfiles.SaveProfiles();
			}
		}

        private void usrCntrFTPSettings_HidePasswordCheckedChanged(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			if (ftpSetting != null)
			{
				ftpSetting.HidePasswort = usrCntrFTPSettings.CheckboxPassword.Checked;
				ftpProfiles.SaveProfiles();
			}
		}

        private void usrCntrFTPSettings_NumThreadsSelectedIndexChanged(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			if (ftpSetting != null)
			{
				// The thread count is read from a setting built by the control, so turning the
				// combo box text into a number stays inside the control.
				ftpSetting.NumThreads = usrCntrFTPSettings.createFTPSetting().NumThreads;
				ftpProfiles.SaveProfiles();
			}
		}

        private void toolBtnCopyConnection_Click(object sender, EventArgs e)
        {
			FTPSetting ftpSetting = GetSelectedFTPSetting();
			if (ftpSetting != null)
			{
				FTPSetting ftpSettingCopy = ftpSetting.Clone();
				// The name gets "-" and the localized copy word appended; for example "Backup"
				// becomes "Backup-" plus that word. Add appends, so AddNewTreeNodeUsingLastProfile
				// shows this copy.
				ftpSettingCopy.Profilname = ftpSettingCopy.Profilname + "-" + Resources.FTPResources.Copy;
				this.ftpProfiles.FTPProfiles.Add(ftpSettingCopy);
				AddNewTreeNodeUsingLastProfile();
			}
        }

        /// <summary>
        /// The context-menu items reuse the toolbar handlers, so both paths act the same.
        /// </summary>
        private void newFTPProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
			toolBtnNewConnection_Click(sender, e);
        }

        private void editFTPProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
			toolBtnEditConnection_Click(sender, e);
        }

        private void copyFTPProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
			toolBtnCopyConnection_Click(sender, e);
        }

        private void deleteFTPProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
			toolBtnDeleteConnection_Click(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
			// Edits were already saved as they were made, so Cancel saves the list again and does
			// not undo them.
			ftpProfiles.SaveProfiles();                   
        }
    }
}
