using DALogic;
using HtAccessLogic.Model.Redirect;
using System;
using System.Windows.Forms;

namespace HtAccess.Panels.Redirect
{
    /// <summary>
    /// Edits all redirects at once: the source URLs and the target URLs as two texts, one
    /// redirect a line, and one type for all. OK is refused unless both texts have the same number
    /// of lines.
    /// </summary>
    public partial class BulkRedirectEditDlg : Form
    {
        #region Fields

        #region Private

        private BulkData _data;

        #endregion Private

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BulkRedirectEditDlg"/> class with the
        /// items of a redirect list.
        /// </summary>
        /// <param name="data">The redirect list to show.</param>
        public BulkRedirectEditDlg(RedirectData data)
        {
            this.InitializeComponent();
            this._data = new BulkData(data);
            this.textSourceUrls.Text = this._data.SourceUrls;
            this.textTargetUrls.Text = this._data.TargetUrls;
            this.comboRedirectType.SelectedIndex = this._data.RedirectType == 0 ? 0 : 1;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the texts and the type; filled from the dialog when it closes with OK.
        /// </summary>
        public BulkData Data
        {
            get { return this._data; }
        }

        #endregion Properties

        #region Private methods

        /// <summary>
        /// Splits a text into its lines, leaving out the empty lines at its end.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The lines.</returns>
        private static string[] GetLines(string text)
        {
            text = text.TrimEnd();
            if (text.Length == 0)
                return new string[0];
            // The same line break that BulkData.ExportData splits on.
            return text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        }

        /// <summary>
        /// Handles the Click event of the buttonOK control: closes with OK only when both texts
        /// have the same number of lines.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            string[] sources = GetLines(this.textSourceUrls.Text);
            string[] targets = GetLines(this.textTargetUrls.Text);
            if (sources.Length != targets.Length)
            {
                MessageBox.Show(Properties.Resources.BulkRedirectEditDlg_ErrorLines, CommonRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this._data.SourceUrls = this.textSourceUrls.Text;
            this._data.TargetUrls = this.textTargetUrls.Text;
            this._data.RedirectType = this.comboRedirectType.SelectedIndex;
            this.DialogResult = DialogResult.OK;
        }

        #endregion Private methods
    }
}
