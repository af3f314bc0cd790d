/*
 * Shows and edits the Unix-style permissions of an FTP item through nine checkboxes and an octal
 * text box, both kept in step through the item's PermissionsHandler. Ticking a checkbox rebuilds
 * the owner, group and world values and rewrites the number. Typing the number parses each digit
 * and refreshes the checkboxes. The isTyping and isUpdating flags stop these two paths from
 * feeding back into each other. OK sends the item to PermissionsHandler.ChangePermission and
 * closes the dialog only on success.
 */
using FTP.Logic;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FTP.UIWPF
{
    /// <summary>
    /// Interaction logic for PermissionsDialog.xaml
    /// </summary>
    public partial class PermissionsDialog : Window
    {
        FTPItem ftpItem;
        FTPSetting ftpSetting;
        PermissionsHandler permissionHandler;
        /// <summary>
        /// isTyping is true while the text box is being parsed, and isUpdating is true while code
        /// sets the checkboxes, so SetPermissions ignores checkbox events raised by either.
        /// </summary>
        bool isTyping;
        bool isUpdating;

        public PermissionsDialog(FTPItem ftpitem, FTPSetting ftpsetting)
        {
            InitializeComponent();

            this.ftpItem = ftpitem;
            this.permissionHandler = ftpItem.Permission;
            this.ftpSetting = ftpsetting;

            UpdatePermissionsGUI();
        }
        #region Methods
        /// <summary>
        /// Set GUI permissions
        /// </summary>
        private void UpdatePermissionsGUI()
        {
            UpdateCheckboxesOwner();
            UpdateCheckboxesGroup();
            UpdateCheckboxesWorld();

            // Setting Text raises TextChanged, which parses the number back into the handler and
            // refreshes the checkboxes again.
            this.textPermissions.Text = this.permissionHandler.PermissionNumber;
        }
        /// <summary>
        /// Set GUI permissions of owner
        /// </summary>
        private void UpdateCheckboxesOwner()
        {
            // Without this flag, each assignment below would fire SetPermissions and rebuild the
            // handler from half-updated boxes; setting read first would pair the new read with the
            // old write and execute.
            this.isUpdating = true;
            // The array order is read, write, execute, matching indices 0, 1 and 2.
            bool[] permissions = permissionHandler.OwnerBoolean;
            this.chkReadOwner.IsChecked = permissions[0];
            this.chkWriteOwner.IsChecked = permissions[1];
            this.chkExecuteOwner.IsChecked = permissions[2];
            this.isUpdating = false;
        }
        /// <summary>
        /// Set GUI permissions of group
        /// </summary>
        private void UpdateCheckboxesGroup()
        {
            this.isUpdating = true;
            bool[] permissions = permissionHandler.GroupBoolean;
            this.chkReadGroup.IsChecked = permissions[0];
            this.chkWriteGroup.IsChecked = permissions[1];
            this.chkExecuteGroup.IsChecked = permissions[2];
            this.isUpdating = false;
        }
        /// <summary>
        /// Set GUI permissions of world
        /// </summary>
        private void UpdateCheckboxesWorld()
        {
            this.isUpdating = true;
            bool[] permissions = permissionHandler.WorldBoolean;
            this.chkReadWorld.IsChecked = permissions[0];
            this.chkWriteWorld.IsChecked = permissions[1];
            this.chkExecuteWorld.IsChecked = permissions[2];
            this.isUpdating = false;
        }
        #endregion

        #region Events
        /// <summary>
        /// All Checkboxes are trying to call this method everytime are they triggered.
        /// Update all single PermissionHandlers and therefore create new permissionnumber
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetPermissions(object sender, RoutedEventArgs e)
        {
            // Checkbox events are handled only when a user clicks a box, not during typing or a
            // programmatic refresh.
            if (!isTyping && !isUpdating)
            {
                this.permissionHandler.Owner = this.permissionHandler.CalculatePermission((bool)chkReadOwner.IsChecked, (bool)chkWriteOwner.IsChecked, (bool)chkExecuteOwner.IsChecked);
                this.permissionHandler.Group = this.permissionHandler.CalculatePermission((bool)chkReadGroup.IsChecked, (bool)chkWriteGroup.IsChecked, (bool)chkExecuteGroup.IsChecked);
                this.permissionHandler.World = this.permissionHandler.CalculatePermission((bool)chkReadWorld.IsChecked, (bool)chkWriteWorld.IsChecked, (bool)chkExecuteWorld.IsChecked);
                // Writing the number raises TextChanged, which re-reads it into the handler; the
                // checkboxes are then set under isUpdating, so this method is not re-entered.
                this.textPermissions.Text = this.permissionHandler.PermissionNumber;
            }
        }
        #endregion

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string settingError = FTP.Resources.FTPResources.ErrorPermissions;
            string caption = FTP.Resources.FTPResources.FTPUpload_Error;

            try
            {
                // Both a false result and an exception show the same error resource, with the
                // exception message appended in the second case; the dialog stays open so the user
                // can try again.
                bool success = PermissionsHandler.ChangePermission(ftpSetting, ftpItem);

                if (success == true)
                {
                    this.Close();
                }
                else
                {
                    MessageBox.Show(settingError, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(settingError + ": " + ex.Message, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void textPermissions_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any typed text containing a character outside 0 to 7 is marked handled and so never
            // reaches the box.
            Regex regex = new Regex("[^0-7]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void textPermissions_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The flag is cleared in the finally block, so it covers the whole handler even when
            // conversion throws.
            isTyping = true;
            try
            {
                if (isTyping)
                {
                    // Digits map by position: the first is owner, the second group, the third
                    // world, and any missing digit becomes None; "75" gives owner 7, group 5,
                    // world None. With more than three characters no branch matches, and the
                    // checkboxes are refreshed from unchanged values.
                    if (this.textPermissions.Text.Length == 0)
                    {
                        this.permissionHandler.Owner = Permissions.None;
                        this.permissionHandler.Group = Permissions.None;
                        this.permissionHandler.World = Permissions.None;
                    }
                    else if (this.textPermissions.Text.Length == 1)
                    {
                        // A single digit such as "6" converts to 6 and is cast to Permissions.
                        this.permissionHandler.Owner = (Permissions)Convert.ToInt16(this.textPermissions.Text.Substring(0, 1));
                        this.permissionHandler.Group = Permissions.None;
                        this.permissionHandler.World = Permissions.None;
                    }
                    else if (this.textPermissions.Text.Length == 2)
                    {
                        this.permissionHandler.Owner = (Permissions)Convert.ToInt16(this.textPermissions.Text.Substring(0, 1));
                        this.permissionHandler.Group = (Permissions)Convert.ToInt16(this.textPermissions.Text.Substring(1, 1));
                        this.permissionHandler.World = Permissions.None;
                    }
                    else if (this.textPermissions.Text.Length == 3)
                    {
                        this.permissionHandler.Owner = (Permissions)Convert.ToInt16(this.textPermissions.Text.Substring(0, 1));
                        this.permissionHandler.Group = (Permissions)Convert.ToInt16(this.textPermissions.Text.Substring(1, 1));
                        this.permissionHandler.World = (Permissions)Convert.ToInt16(this.textPermissions.Text.Substring(2, 1));
                    }
                    UpdateCheckboxesOwner();
                    UpdateCheckboxesGroup();
                    UpdateCheckboxesWorld();
                }
            }
            catch (Exception ex)
            {
                // Conversion errors are only written to the console; any values assigned before
                // the failure stay in the handler.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                this.isTyping = false;
            }
        }
    }
}
