/*
 * Lets the user pick a saved FTP profile, browse its server folders and upload a local file under
 * a chosen name. The caller sets LocalFile, FileName, FtpProfileID and CurrentFolder before
 * showing the form. On load the profile list is filled and the matching profile is selected, and
 * if a folder is known the server is read at once. Browser events keep _ftpSetting and the status
 * label in step with the folder shown. An upload renames the local file to the typed name and
 * hands its folder to the progress window. On success it writes the name and folder back into
 * FileName and CurrentFolder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FTP.Controls;
using FTP.Logic;
using FTP.Resources;

namespace FTP.UI
{
	/// <summary>
	/// Summary description for FTPFileUploadDialog.
	/// </summary>
	public class FTPFileUploadDialog : System.Windows.Forms.Form
	{
		#region field

		private Button buttonAccounts;
		private ComboBox cboFTPProfiles;
		private Button buttonConnect;
		private UsrCntrFTPBrowser ftpBrowser;
		private Button buttonClose;
		private Label labelFileName;
		private Button buttonUpload;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel labelSelectedFolder;
		public TextBox txtOutputFileName;

		/// <summary>
		/// Holds the loaded profiles; its FTPProfiles list has the same order as the combo items,
		/// and every index lookup here relies on that.
		/// </summary>
		private ManageProfiles _profileManager;
		private FTPSetting _ftpSetting = null;
		/// <summary>
		/// UniqueID of the chosen profile, kept across reloads so the selection can be restored;
		/// empty means none is preselected.
		/// </summary>
		private string _ftpProfileID = "";
		private string _currentFolder = "";
		private bool _autoCloseAfterUpload = false;
		private string _localFile = "";
		private string _fileName = "";
		private FTPShowType _showType = FTPShowType.DirsAndFiles;

		private IContainer components;

		#endregion field

		#region constructor

		public FTPFileUploadDialog()
		{
			this.InitializeComponent();
			_profileManager = new ManageProfiles();
			// Runs after InitializeComponent, so it overrides the ShowType set there; the other
			// constructor passes its argument on without storing it in _showType.
			ftpBrowser.ShowType = _showType;
		}

		public FTPFileUploadDialog(FTPShowType showType)
		{
			this.InitializeComponent();
			_profileManager = new ManageProfiles();
			ftpBrowser.ShowType = showType;
		} 

		#endregion constructor

		#region form-events

		private void FTPFileUploadDialog_Load(object sender, System.EventArgs e)
		{
			this.UpdateFTPProfiles();

			txtOutputFileName.Text = _fileName;

			this.SelectFTPProfile();

			// Connects on its own only when a profile was preselected and a start folder was
			// given; the null arguments are fine because the handler reads neither.
			if (cboFTPProfiles.Text != "" && _currentFolder != "")
			{
				// Connect to server
				this.buttonConnect_Click(null, null);
			}
		}

		private void UpdateFTPProfiles()
		{
			cboFTPProfiles.Items.Clear();

			_profileManager.LoadProfiles();

			// For example, profile Home with Directories /pub shows as Home (/pub).
			foreach (FTPSetting setting in _profileManager.FTPProfiles)
			{
				string profileName = setting.Profilname;
				if (setting.Directories != "")
					profileName = profileName + " (" + setting.Directories + ")";

				cboFTPProfiles.Items.Add(profileName);
			}

			this.SelectFTPProfile();
		}

		private void SelectFTPProfile()
		{
			if (_ftpProfileID != "")
			{
				// There is no break, so if several profiles share the ID the last one stays
				// selected; setting SelectedIndex fires SelectedIndexChanged, which stores the
				// same ID again.
				for (int i = 0; i < _profileManager.FTPProfiles.Count; i++)
				{
					FTPSetting setting = _profileManager.FTPProfiles[i];
					if (_ftpProfileID == setting.UniqueID)
						cboFTPProfiles.SelectedIndex = i;
				}
			}
		}

		private void buttonAccounts_Click(object sender, System.EventArgs e)
		{
			frmConnectionSettings frmAccounts = new frmConnectionSettings();
			frmAccounts.ShowDialog();

			// Reloads so changes made in the settings window appear; the stored ID restores the
			// previous choice if that profile still exists.
			this.UpdateFTPProfiles();
		}

		private void buttonConnect_Click(object sender, System.EventArgs e)
		{
			if (cboFTPProfiles.SelectedIndex != -1 && cboFTPProfiles.Text != "")
			{
				FTPSetting setting = _profileManager.FTPProfiles[cboFTPProfiles.SelectedIndex];
				_ftpSetting = setting;
				ftpBrowser.FTPSetting = setting;

				if (_currentFolder != "")
				{
					ftpBrowser.CurrentFolder = _currentFolder;
					// Also writes the folder into the profile object taken from the list, besides
					// pointing the browser there.
					_ftpSetting.Directories = _currentFolder;
				}

				// Upload is enabled only after a successful read; DirChanged is called by hand to
				// show the start folder in the status bar.
				if (ftpBrowser.ReadFromFTPServer() == true)
				{
					this.ftpBrowser_DirChanged(null, null);
					buttonUpload.Enabled = true;
				}
			}
		}

		private void ftpBrowser_DirChanged(object sender, System.EventArgs e)
		{
			_ftpSetting = ftpBrowser.FTPSetting;
			labelSelectedFolder.Text = _ftpSetting.Directories;
		}

		/// <summary>
		/// Only file selections fill the name box, so a folder click keeps the name already typed.
		/// The browser's setting is taken again, because a context menu command gives the browser
		/// a setting of its own, which a folder click then points at the upload folder.
		/// </summary>
		private void ftpBrowser_SelectionChanged(object sender, System.EventArgs e)
		{
			_ftpSetting = ftpBrowser.FTPSetting;
			if (e is ListViewItemSelectionChangedEventArgs)
			{
				ListViewItemSelectionChangedEventArgs e2 = (ListViewItemSelectionChangedEventArgs)e;
				if (e2.Item.Tag != null && e2.Item.Tag is FTPItem)
				{
					FTPItem item = (FTPItem)e2.Item.Tag;
					if (item.IsDirectory == false)
					{
						// Fill textbox with currentfile
						txtOutputFileName.Text = item.ItemName;
					}
				}
			}
		}

		#endregion form-events

		#region properties

		public string LocalFile
		{ 
			get								{ return this._localFile; }
			set								{ this._localFile = value; }	
		}

		public string FileName
		{ 
			get								{ return this._fileName; }
			set								{ this._fileName = value; }	
		}

		public string FtpProfileID
		{ 
			get								{ return this._ftpProfileID; }
			set								{ this._ftpProfileID = value; }				
		}

		public bool AutoCloseAfterUpload
		{ 
			get								{ return this._autoCloseAfterUpload; }
			set								{ this._autoCloseAfterUpload = value; }				
		}

		public string CurrentFolder
		{ 
			get								{ return this._currentFolder; }
			set								{ this._currentFolder = value; }							
		} 

		#endregion properties

		#region form-section

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(FTPFileUploadDialog));
			buttonAccounts = new System.Windows.Forms.Button();
			cboFTPProfiles = new System.Windows.Forms.ComboBox();
			buttonConnect = new System.Windows.Forms.Button();
			buttonClose = new System.Windows.Forms.Button();
			labelFileName = new System.Windows.Forms.Label();
			buttonUpload = new System.Windows.Forms.Button();
			statusStrip1 = new System.Windows.Forms.StatusStrip();
			labelSelectedFolder = new System.Windows.Forms.ToolStripStatusLabel();
			txtOutputFileName = new System.Windows.Forms.TextBox();
			ftpBrowser = new UsrCntrFTPBrowser();
			statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonAccounts
			// 
			resources.ApplyResources(buttonAccounts, "buttonAccounts");
			buttonAccounts.Name = "buttonAccounts";
			buttonAccounts.UseVisualStyleBackColor = true;
			buttonAccounts.Click += new System.EventHandler(buttonAccounts_Click);
			// 
			// cboFTPProfiles
			// 
			resources.ApplyResources(cboFTPProfiles, "cboFTPProfiles");
			cboFTPProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboFTPProfiles.FormattingEnabled = true;
			cboFTPProfiles.Name = "cboFTPProfiles";
			cboFTPProfiles.SelectedIndexChanged += new System.EventHandler(cboFTPProfiles_SelectedIndexChanged);
			// 
			// buttonConnect
			// 
			resources.ApplyResources(buttonConnect, "buttonConnect");
			buttonConnect.Name = "buttonConnect";
			buttonConnect.UseVisualStyleBackColor = true;
			buttonConnect.Click += new System.EventHandler(buttonConnect_Click);
			// 
			// buttonClose
			// 
			resources.ApplyResources(buttonClose, "buttonClose");
			buttonClose.Name = "buttonClose";
			buttonClose.UseVisualStyleBackColor = true;
			buttonClose.Click += new System.EventHandler(buttonClose_Click);
			// 
			// labelFileName
			// 
			resources.ApplyResources(labelFileName, "labelFileName");
			labelFileName.Name = "labelFileName";
			// 
			// buttonUpload
			// 
			resources.ApplyResources(buttonUpload, "buttonUpload");
			buttonUpload.Name = "buttonUpload";
			buttonUpload.UseVisualStyleBackColor = true;
			buttonUpload.Click += new System.EventHandler(buttonUpload_Click);
			// 
			// statusStrip1
			// 
			statusStrip1.Items.AddRange(new ToolStripItem[] {
            labelSelectedFolder});
			resources.ApplyResources(statusStrip1, "statusStrip1");
			statusStrip1.Name = "statusStrip1";
			// 
			// labelSelectedFolder
			// 
			labelSelectedFolder.Name = "labelSelectedFolder";
			resources.ApplyResources(labelSelectedFolder, "labelSelectedFolder");
			// 
			// txtOutputFileName
			// 
			resources.ApplyResources(txtOutputFileName, "txtOutputFileName");
			txtOutputFileName.Name = "txtOutputFileName";
			// 
			// ftpBrowser
			// 
			resources.ApplyResources(ftpBrowser, "ftpBrowser");
			ftpBrowser.FTPSetting = null;
			ftpBrowser.Icon = null;
			ftpBrowser.MultiSelectItem = false;
			ftpBrowser.Name = "ftpBrowser";
			ftpBrowser.ShowFileSize = false;
			ftpBrowser.ShowType = FTP.Controls.FTPShowType.DirsAndFiles;
			ftpBrowser.DirChanged += new System.EventHandler(ftpBrowser_DirChanged);
			ftpBrowser.SelectionChanged += new System.EventHandler(ftpBrowser_SelectionChanged);
			// 
			// FTPFileUploadDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(txtOutputFileName);
			this.Controls.Add(statusStrip1);
			this.Controls.Add(buttonUpload);
			this.Controls.Add(labelFileName);
			this.Controls.Add(buttonClose);
			this.Controls.Add(ftpBrowser);
			this.Controls.Add(buttonConnect);
			this.Controls.Add(cboFTPProfiles);
			this.Controls.Add(buttonAccounts);
			this.Name = "FTPFileUploadDialog";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FTPFileUploadDialog_FormClosing);
			this.Load += new System.EventHandler(this.FTPFileUploadDialog_Load);
			statusStrip1.ResumeLayout(false);
			statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void buttonUpload_Click(object sender, EventArgs e)
		{
			// Only an empty name is refused; a name of spaces passes.
			if (txtOutputFileName.Text == "")
			{
				MessageBox.Show(FTPResources.PleaseEnterAFileName,
					FTPResources.Error,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);

				return;
			}

			this.DoUpload();
		}

		private void DoUpload()
		{
			string path = System.IO.Path.GetDirectoryName(_localFile);

			// A missing local file makes the upload do nothing, with no message.
			if (File.Exists(_localFile))
			{
				string newpath = System.IO.Path.Combine(path, txtOutputFileName.Text);

				// Rename if necessary; a file of that name in the folder is replaced.
				if (newpath != _localFile)
				{
					// Copy then delete moves the file: C:\tmp\a.pdf with typed name b.pdf becomes
					// C:\tmp\b.pdf, and _localFile follows it. The paths are compared as exact
					// text.
					File.Copy(_localFile, newpath, true);
					File.Delete(_localFile);
					_localFile = newpath;
				}

				// The browser's setting is taken again: after a context menu command it names the
				// listed folder, and a folder selected since then still takes the upload.
				_ftpSetting = ftpBrowser.FTPSetting;

				// The progress window gets the local file's directory, not the file path.
				var frm = new frmUploadProgress(_ftpSetting, path) { ButtonStartStopVisible = false, ButtonCloseVisible = true, CloseAfterUpload = true, AutoStart = true, ShowTotalProgress = true };
				frm.ShowDialog();

				// The listing is reread whether or not the upload worked.
				buttonUpload.Enabled = ftpBrowser.ReadFromFTPServer(_ftpSetting);

				// A failed or stopped upload was already shown by the progress window.
				if (!frm.Uploaded)
				{
					return;
				}
				MessageBox.Show(FTPResources.Document_exported_to_FTP_server,
					FTPResources.Information,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);

				// Written back only after success, for the caller to read once the dialog closes.
				_fileName = txtOutputFileName.Text;
				_currentFolder = ftpBrowser.CurrentFolder;

				if (_autoCloseAfterUpload)
				{
					this.Close();
				}
			}
		}

		private void cboFTPProfiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Combo index equals list index, so the profile's UniqueID can be stored for
			// SelectFTPProfile to restore after reloads.
			if (cboFTPProfiles.SelectedIndex != -1)
			{
				FTPSetting profile = _profileManager.FTPProfiles[cboFTPProfiles.SelectedIndex];
				_ftpProfileID = profile.UniqueID;
			}
		}

		private void FTPFileUploadDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		#endregion form-section
	}
}
