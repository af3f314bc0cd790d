/*
 * Edits the Unix-style read, write and execute rights of one FTP item for owner, group and world.
 * The nine checkboxes and a three-digit number are kept in step. Both views write into
 * permissionHandler. Checkbox changes recompute the three classes and redisplay the number, and
 * typed digits set the classes by position and refill the checkboxes. The isUpdating and isTyping
 * flags stop these two paths from triggering each other in a loop. OK sends the item and
 * connection setting to PermissionsHandler.ChangePermission and reports a false result or an
 * exception in a message box.
 */
using System;
using System.ComponentModel;
using FTP.Logic;
using FTP.Resources;

namespace FTP.UI
{
	/// <summary>
	/// Summary description for FrmPermissions.
	/// </summary>
	public class FrmPermissions : System.Windows.Forms.Form
	{

		private System.Windows.Forms.GroupBox groupOwner;
		private System.Windows.Forms.GroupBox groupGroup;
		private System.Windows.Forms.GroupBox groupWorld;
		private System.Windows.Forms.CheckBox chkReadOwner;
		private System.Windows.Forms.CheckBox chkExecuteOwner;
		private System.Windows.Forms.CheckBox chkWriteOwner;
		private System.Windows.Forms.CheckBox chkReadGroup;
		private System.Windows.Forms.CheckBox chkWriteGroup;
		private System.Windows.Forms.CheckBox chkExecuteGroup;
		private System.Windows.Forms.CheckBox chkReadWorld;
		private System.Windows.Forms.CheckBox chkWriteWorld;
		private System.Windows.Forms.CheckBox chkExecuteWorld;
		private System.Windows.Forms.TextBox textPermissions;
		private System.Windows.Forms.Label lblHint;
		private System.Windows.Forms.Button btnOkay;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components;

		private FTPItem ftpItem;
		private FTPSetting ftpSetting;
		/// <summary>
		/// Taken from the item in the constructor; both editing paths write into it, and OK passes
		/// the item, not this handler, to the server call.
		/// </summary>
		private PermissionsHandler permissionHandler;
		/// <summary>
		/// True while TextChanged applies typed digits, so the checkbox refresh it causes does not
		/// recompute the number.
		/// </summary>
		private bool isTyping = false;
		/// <summary>
		/// True while checkboxes are set from the handler, so their CheckedChanged events leave the
		/// handler alone.
		/// </summary>
		private bool isUpdating = false;

		#region constructor, dispose

		/// <summary>		
		/// Initializes a new instance of the permissions dialog.
		/// </summary>
		public FrmPermissions(FTPItem ftpitem, FTPSetting ftpsetting)
		{
			this.InitializeComponent();

			ftpItem = ftpitem;
			permissionHandler = ftpItem.Permission;
			ftpSetting = ftpsetting;

			this.UpdatePermissionsGUI();
		}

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

		#endregion constructor, dispose

		#region  design-generated code

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmPermissions));
			this.groupOwner = new System.Windows.Forms.GroupBox();
			this.chkExecuteOwner = new System.Windows.Forms.CheckBox();
			this.chkWriteOwner = new System.Windows.Forms.CheckBox();
			this.chkReadOwner = new System.Windows.Forms.CheckBox();
			this.groupGroup = new System.Windows.Forms.GroupBox();
			this.chkExecuteGroup = new System.Windows.Forms.CheckBox();
			this.chkReadGroup = new System.Windows.Forms.CheckBox();
			this.chkWriteGroup = new System.Windows.Forms.CheckBox();
			this.groupWorld = new System.Windows.Forms.GroupBox();
			this.chkExecuteWorld = new System.Windows.Forms.CheckBox();
			this.chkReadWorld = new System.Windows.Forms.CheckBox();
			this.chkWriteWorld = new System.Windows.Forms.CheckBox();
			this.textPermissions = new System.Windows.Forms.TextBox();
			this.lblHint = new System.Windows.Forms.Label();
			this.btnOkay = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupOwner.SuspendLayout();
			this.groupGroup.SuspendLayout();
			this.groupWorld.SuspendLayout();
			SuspendLayout();
			// 
			// groupOwner
			// 
			resources.ApplyResources(this.groupOwner, "groupOwner");
			this.groupOwner.Controls.Add(this.chkExecuteOwner);
			this.groupOwner.Controls.Add(this.chkWriteOwner);
			this.groupOwner.Controls.Add(this.chkReadOwner);
			this.groupOwner.Name = "groupOwner";
			this.groupOwner.TabStop = false;
			// 
			// chkExecuteOwner
			// 
			resources.ApplyResources(this.chkExecuteOwner, "chkExecuteOwner");
			this.chkExecuteOwner.Name = "chkExecuteOwner";
			this.chkExecuteOwner.UseVisualStyleBackColor = true;
			this.chkExecuteOwner.CheckedChanged += new System.EventHandler(this.chkExecuteOwner_CheckedChanged);
			// 
			// chkWriteOwner
			// 
			resources.ApplyResources(this.chkWriteOwner, "chkWriteOwner");
			this.chkWriteOwner.Name = "chkWriteOwner";
			this.chkWriteOwner.UseVisualStyleBackColor = true;
			this.chkWriteOwner.CheckedChanged += new System.EventHandler(this.chkWriteOwner_CheckedChanged);
			// 
			// chkReadOwner
			// 
			resources.ApplyResources(this.chkReadOwner, "chkReadOwner");
			this.chkReadOwner.Name = "chkReadOwner";
			this.chkReadOwner.UseVisualStyleBackColor = true;
			this.chkReadOwner.CheckedChanged += new System.EventHandler(this.chkReadOwner_CheckedChanged);
			// 
			// groupGroup
			// 
			resources.ApplyResources(this.groupGroup, "groupGroup");
			this.groupGroup.Controls.Add(this.chkExecuteGroup);
			this.groupGroup.Controls.Add(this.chkReadGroup);
			this.groupGroup.Controls.Add(this.chkWriteGroup);
			this.groupGroup.Name = "groupGroup";
			this.groupGroup.TabStop = false;
			// 
			// chkExecuteGroup
			// 
			resources.ApplyResources(this.chkExecuteGroup, "chkExecuteGroup");
			this.chkExecuteGroup.Name = "chkExecuteGroup";
			this.chkExecuteGroup.UseVisualStyleBackColor = true;
			this.chkExecuteGroup.CheckedChanged += new System.EventHandler(this.chkExecuteGroup_CheckedChanged);
			// 
			// chkReadGroup
			// 
			resources.ApplyResources(this.chkReadGroup, "chkReadGroup");
			this.chkReadGroup.Name = "chkReadGroup";
			this.chkReadGroup.UseVisualStyleBackColor = true;
			this.chkReadGroup.CheckedChanged += new System.EventHandler(this.chkReadGroup_CheckedChanged);
			// 
			// chkWriteGroup
			// 
			resources.ApplyResources(this.chkWriteGroup, "chkWriteGroup");
			this.chkWriteGroup.Name = "chkWriteGroup";
			this.chkWriteGroup.UseVisualStyleBackColor = true;
			this.chkWriteGroup.CheckedChanged += new System.EventHandler(this.chkWriteGroup_CheckedChanged);
			// 
			// groupWorld
			// 
			resources.ApplyResources(this.groupWorld, "groupWorld");
			this.groupWorld.Controls.Add(this.chkExecuteWorld);
			this.groupWorld.Controls.Add(this.chkReadWorld);
			this.groupWorld.Controls.Add(this.chkWriteWorld);
			this.groupWorld.Name = "groupWorld";
			this.groupWorld.TabStop = false;
			// 
			// chkExecuteWorld
			// 
			resources.ApplyResources(this.chkExecuteWorld, "chkExecuteWorld");
			this.chkExecuteWorld.Name = "chkExecuteWorld";
			this.chkExecuteWorld.UseVisualStyleBackColor = true;
			this.chkExecuteWorld.CheckedChanged += new System.EventHandler(this.chkExecuteWorld_CheckedChanged);
			// 
			// chkReadWorld
			// 
			resources.ApplyResources(this.chkReadWorld, "chkReadWorld");
			this.chkReadWorld.Name = "chkReadWorld";
			this.chkReadWorld.UseVisualStyleBackColor = true;
			this.chkReadWorld.CheckedChanged += new System.EventHandler(this.chkReadWorld_CheckedChanged);
			// 
			// chkWriteWorld
			// 
			resources.ApplyResources(this.chkWriteWorld, "chkWriteWorld");
			this.chkWriteWorld.Name = "chkWriteWorld";
			this.chkWriteWorld.UseVisualStyleBackColor = true;
			this.chkWriteWorld.CheckedChanged += new System.EventHandler(this.chkWriteWorld_CheckedChanged);
			// 
			// textPermissions
			// 
			resources.ApplyResources(this.textPermissions, "textPermissions");
			this.textPermissions.Name = "textPermissions";
			this.textPermissions.TextChanged += new System.EventHandler(this.textPermissions_TextChanged);
			this.textPermissions.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textPermissions_KeyPress);
			// 
			// lblHint
			// 
			resources.ApplyResources(this.lblHint, "lblHint");
			this.lblHint.Name = "lblHint";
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
			// FrmPermissions
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOkay);
			this.Controls.Add(this.lblHint);
			this.Controls.Add(this.textPermissions);
			this.Controls.Add(this.groupWorld);
			this.Controls.Add(this.groupGroup);
			this.Controls.Add(this.groupOwner);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmPermissions";
			this.groupOwner.ResumeLayout(false);
			this.groupOwner.PerformLayout();
			this.groupGroup.ResumeLayout(false);
			this.groupGroup.PerformLayout();
			this.groupWorld.ResumeLayout(false);
			this.groupWorld.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion  design-generated code

		#region form-events

		/// <summary>
		/// Fills the checkboxes first, then the number; assigning the number fires TextChanged,
		/// which parses it back into the handler and refills the boxes with the same values.
		/// </summary>
		private void UpdatePermissionsGUI()
		{
			// Update Checkboxes
			UpdateCheckboxesOwner();
			UpdateCheckboxesGroup();
			UpdateCheckboxesWorld();

			// Show permissions
			textPermissions.Text = permissionHandler.PermissionNumber;
		}

		private void UpdateCheckboxesOwner()
		{
			// Without this flag, the first box set would call SetPermissions, which would
			// recompute all three classes from boxes not yet refreshed and overwrite the handler
			// before the later groups are read.
			this.isUpdating = true;
			// Index 0 is read, 1 write, 2 execute, the same order the three getters here use.
			bool[] owners = permissionHandler.OwnerBoolean;
			chkReadOwner.Checked = owners[0];
			chkWriteOwner.Checked = owners[1];
			chkExecuteOwner.Checked = owners[2];
			this.isUpdating = false;
		}

		private void UpdateCheckboxesGroup()
		{
			this.isUpdating = true;
			bool[] groups = permissionHandler.GroupBoolean;
			chkReadGroup.Checked = groups[0];
			chkWriteGroup.Checked = groups[1];
			chkExecuteGroup.Checked = groups[2];
			this.isUpdating = false;
		}

		private void UpdateCheckboxesWorld()
		{
			this.isUpdating = true;
			bool[] worlds = permissionHandler.WorldBoolean;
			chkReadWorld.Checked = worlds[0];
			chkWriteWorld.Checked = worlds[1];
			chkExecuteWorld.Checked = worlds[2];
			this.isUpdating = false;
		}

		/// <summary>
		/// Runs on every box change and is skipped while either flag is set. Each class becomes
		/// CalculatePermission of its three boxes, and then the number is shown, which fires
		/// TextChanged and refills the boxes from the handler.
		/// </summary>
		private void SetPermissions()
		{
			if (this.isTyping == false && this.isUpdating == false)
			{
				this.permissionHandler.Owner = permissionHandler.CalculatePermission(chkReadOwner.Checked, chkWriteOwner.Checked, chkExecuteOwner.Checked);
				this.permissionHandler.Group = permissionHandler.CalculatePermission(chkReadGroup.Checked, chkWriteGroup.Checked, chkExecuteGroup.Checked);
				this.permissionHandler.World = permissionHandler.CalculatePermission(chkReadWorld.Checked, chkWriteWorld.Checked, chkExecuteWorld.Checked);

				// Show permissions
				textPermissions.Text = permissionHandler.PermissionNumber;
			}
		}
		#endregion

		#region events check changed

		private void chkReadOwner_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetPermissions();
		}

		private void chkWriteOwner_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetPermissions();
		}

		private void chkExecuteOwner_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetPermissions();
		}

		private void chkReadGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetPermissions();
		}

		private void chkWriteGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetPermissions();
		}

		private void chkExecuteGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetPermissions();
		}

		private void chkReadWorld_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetPermissions();
		}

		private void chkWriteWorld_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetPermissions();
		}

		private void chkExecuteWorld_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetPermissions();
		}
		#endregion events check changed

		#region numbers changed

		private void textPermissions_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only control keys and digits reach the box, and 8 and 9 are refused as well, which
			// leaves the digits 0 to 7 that one class can hold.
			if (!(Char.IsControl(e.KeyChar) || Char.IsDigit(e.KeyChar)))
				e.Handled = true;

			if (e.KeyChar == '8' || e.KeyChar == 104 || e.KeyChar == '9' || e.KeyChar == 105)
				e.Handled = true;
		}

		private void textPermissions_TextChanged(object sender, System.EventArgs e)
		{
			// Set first so the checkbox refresh below does not run SetPermissions and rewrite the
			// text being typed.
			this.isTyping = true;

			try
			{
				if (this.isTyping == true)
				{
					// Digits map by position, and missing ones mean none: 75 sets Owner 7, Group 5
					// and World None, each digit cast straight to Permissions. Longer text matches
					// no branch, so the handler keeps its values and the boxes are refilled from
					// it.
					if (textPermissions.Text.Length == 0)
					{
						this.permissionHandler.Owner = Permissions.None;
						this.permissionHandler.Group = Permissions.None;
						this.permissionHandler.World = Permissions.None;
					}
					else if (textPermissions.Text.Length == 1)
					{
						this.permissionHandler.Owner = (Permissions)Convert.ToInt16(textPermissions.Text.Substring(0, 1));
						this.permissionHandler.Group = Permissions.None;
						this.permissionHandler.World = Permissions.None;
					}
					else if (textPermissions.Text.Length == 2)
					{
						this.permissionHandler.Owner = (Permissions)Convert.ToInt16(textPermissions.Text.Substring(0, 1));
						this.permissionHandler.Group = (Permissions)Convert.ToInt16(textPermissions.Text.Substring(1, 1));
						this.permissionHandler.World = Permissions.None;
					}
					else if (textPermissions.Text.Length == 3)
					{
						this.permissionHandler.Owner = (Permissions)Convert.ToInt16(textPermissions.Text.Substring(0, 1));
						this.permissionHandler.Group = (Permissions)Convert.ToInt16(textPermissions.Text.Substring(1, 1));
						this.permissionHandler.World = (Permissions)Convert.ToInt16(textPermissions.Text.Substring(2, 1));
					}

					this.UpdateCheckboxesOwner();
					this.UpdateCheckboxesGroup();
					this.UpdateCheckboxesWorld();
				}
				this.isTyping = false;
			}
			catch (Exception ex)
			{
				// A conversion failure is only written to the console, and classes set before it
				// keep their new values.
				Console.WriteLine(ex.Message);
			}
			finally
			{
				// Cleared in every case, so later checkbox clicks are processed again.
				this.isTyping = false;
			}
		}
		#endregion numbers changed

		private void btnOkay_Click(object sender, EventArgs e)
		{
			string errMsg = FTPResources.ErrorPermissions;
			string title = FTPResources.FTPUpload_Error;

			try
			{
				// Sends the edited item using the connection setting; a false result and an
				// exception both show the error box, and the button's DialogResult closes the
				// dialog afterwards either way.
				if (PermissionsHandler.ChangePermission(this.ftpSetting, this.ftpItem) == false)
				{
					System.Windows.Forms.MessageBox.Show(errMsg, title
						, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(errMsg + ": " + ex.Message, title
					, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}
	}
}
