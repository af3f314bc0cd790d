using System.Windows.Forms;

namespace HtAccess.Panels
{
    /// <summary>
    /// Base of the editing panels: a check box that switches the function on or off and a group
    /// box that holds the panel's own controls. The panels extend SetData, InitializeBindings,
    /// ModelToForm and FormToModel and call the base first.
    /// </summary>
    public class ABasePanel : UserControl
    {
        #region Fields

        #region Private

        private HtAccessLogic.Model.AHtAccessData _data;

        #endregion Private

        #region Controls

        protected System.Windows.Forms.GroupBox groupBoxContent;
        protected System.Windows.Forms.CheckBox checkBoxActive;

        #endregion Controls

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ABasePanel"/> class.
        /// </summary>
        public ABasePanel()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Sets the function the panel edits.
        /// </summary>
        /// <param name="data">The data.</param>
        public virtual void SetData(HtAccessLogic.Model.AHtAccessData data)
        {
            this._data = data;
        }

        /// <summary>
        /// Binds the check box to the function's Enabled. SetData must run first.
        /// </summary>
        public virtual void InitializeBindings()
        {
            this.checkBoxActive.DataBindings.Add("Checked", this._data, "Enabled", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Models to form.
        /// </summary>
        public virtual void ModelToForm()
        {
            this.checkBoxActive.Checked = this._data.Enabled;
        }

        /// <summary>
        /// Forms to model.
        /// </summary>
        public virtual void FormToModel()
        {
            this._data.Enabled = this.checkBoxActive.Checked;
        }

        #endregion Public methods

        #region Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxContent = new System.Windows.Forms.GroupBox();
            this.checkBoxActive = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // groupBoxContent
            // 
            this.groupBoxContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxContent.Location = new System.Drawing.Point(6, 30);
            this.groupBoxContent.Name = "groupBoxContent";
            this.groupBoxContent.Size = new System.Drawing.Size(488, 313);
            this.groupBoxContent.TabIndex = 1;
            this.groupBoxContent.TabStop = false;
            // 
            // checkBoxActive
            // 
            this.checkBoxActive.AutoSize = true;
            this.checkBoxActive.Location = new System.Drawing.Point(9, 7);
            this.checkBoxActive.Name = "checkBoxActive";
            this.checkBoxActive.TabIndex = 0;
            this.checkBoxActive.Text = "Active";
            // 
            // ABasePanel
            // 
            this.Controls.Add(this.checkBoxActive);
            this.Controls.Add(this.groupBoxContent);
            this.Name = "ABasePanel";
            this.Size = new System.Drawing.Size(500, 350);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
