using DALogic;
using HtAccessLogic.Model.Redirect;
using System;
using System.Windows.Forms;

namespace HtAccess.Panels.Redirect
{
    /// <summary>
    /// Edits one redirect: source URL, target URL and the type 301 or 302. OK with an empty URL
    /// is refused and the dialog stays open.
    /// </summary>
    public partial class EditRedirectDlg : Form
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditRedirectDlg"/> class for a new item
        /// of type 301.
        /// </summary>
        public EditRedirectDlg()
        {
            this.InitializeComponent();
            this.comboRedirectType.SelectedIndex = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditRedirectDlg"/> class with the values
        /// of an item.
        /// </summary>
        /// <param name="item">The item to show.</param>
        public EditRedirectDlg(RedirectItem item)
            : this()
        {
            this.textSourceUrl.Text = item.SourceUrl;
            this.textTargetUrl.Text = item.TargetUrl;
            // Types other than 0 and 1 are written as 301, so they are shown as 301.
            this.comboRedirectType.SelectedIndex = item.RedirectType == 1 ? 1 : 0;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the redirect as entered in the dialog.
        /// </summary>
        public RedirectItem RedirectItem
        {
            get
            {
                return new RedirectItem(this.textSourceUrl.Text.Trim(), this.textTargetUrl.Text.Trim(), this.comboRedirectType.SelectedIndex);
            }
        }

        #endregion Properties

        #region Private methods

        /// <summary>
        /// Handles the Click event of the buttonOK control: closes with OK only when both URLs
        /// are given.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            RedirectItem item = this.RedirectItem;
            if (item.SourceUrl.Length == 0 || item.TargetUrl.Length == 0)
            {
                MessageBox.Show(Properties.Resources.Error_PleaseEnterAnUrl, CommonRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        #endregion Private methods
    }
}
