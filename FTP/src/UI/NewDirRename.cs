/*
 * Asks for a name and either creates a directory or renames an item on the server through the
 * given FTP object. The constructor chosen sets the mode: the one taking a name creates, and the
 * one taking an item renames and prefills that item's name.
 */
using System;
using System.ComponentModel;
using FTP.Logic;
using FTP.Resources;

namespace FTP.UI
{
	/// <summary>
	/// Summary description for NewDirRename.
	/// </summary>
	public class NewDirRename : System.Windows.Forms.Form
	{

		#region field

		private System.Windows.Forms.TextBox textNewDir;
		private System.Windows.Forms.Label lblNewDir;
		private System.Windows.Forms.Button btnCreate;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components;

		private FTP.Logic.FTP _ftp;
		private FTPItem _ftpitem;
		private bool isRenaming;

		#endregion field

		#region constructor

		/// <summary>		
		/// Initializes a new instance of the dialog.		
		/// </summary>
		public NewDirRename(FTP.Logic.FTP ftp, string defaultName)
		{
			this.InitializeComponent();
			this.textNewDir.Text = defaultName;
			this._ftp = ftp;

			//set language
			this.Text = FTPResources.FTPNewDir;
			this.lblNewDir.Text = FTPResources.FTPLabelNewDir;
			this.btnCreate.Text = FTPResources.FTPButtonCreate;
		}

		public NewDirRename(FTP.Logic.FTP ftp, FTPItem ftpitem)
		{
			this.InitializeComponent();
			// Rename mode; the other constructor leaves this false.
			isRenaming = true;
			_ftpitem = ftpitem;
			_ftp = ftp;

			//set language
			this.textNewDir.Text = _ftpitem.ItemName;
			this.Text = FTPResources.FTPRename;
			this.lblNewDir.Text = FTPResources.FTPLabelRename + " " + _ftpitem.ItemName;
			this.btnCreate.Text = FTPResources.FTPButtonRename;
		}

		#endregion constructor

		#region form-events

		private void btnCreate_Click(object sender, System.EventArgs e)
		{
			// Trimmed first; an empty name sends nothing, yet the button's DialogResult still
			// closes the dialog with OK.
			string strDir = textNewDir.Text.Trim();

			if (strDir != "")
			{
				//
				// Rename
				//
				if (isRenaming)
				{
					// Renames from the item's current name to the typed one.
					_ftp.renameFile(_ftpitem.ItemName, strDir);
				}
				else
				{
					//
					// Create
					//
					_ftp.createDirectory(strDir);
				}
			}
		} 

		#endregion form-events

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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(NewDirRename));
			this.textNewDir = new System.Windows.Forms.TextBox();
			this.lblNewDir = new System.Windows.Forms.Label();
			this.btnCreate = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// textNewDir
			// 
			resources.ApplyResources(textNewDir, "textNewDir");
			textNewDir.Name = "textNewDir";
			// 
			// lblNewDir
			// 
			resources.ApplyResources(lblNewDir, "lblNewDir");
			lblNewDir.Name = "lblNewDir";
			// 
			// btnCreate
			// 
			resources.ApplyResources(btnCreate, "btnCreate");
			btnCreate.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnCreate.Name = "btnCreate";
			btnCreate.UseVisualStyleBackColor = true;
			btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(btnCancel, "btnCancel");
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Name = "btnCancel";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// NewDirRename
			// 
			this.AcceptButton = this.btnCreate;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnCreate);
			this.Controls.Add(this.lblNewDir);
			this.Controls.Add(this.textNewDir);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewDirRename";
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion form-section
	}
}
