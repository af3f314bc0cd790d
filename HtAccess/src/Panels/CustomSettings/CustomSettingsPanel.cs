namespace HtAccess.Panels.CustomSettings
{
    /// <summary>
    /// Free-form configuration text edited in a TextEditorControl and stored as
    /// CustomData.CustomCode.
    /// </summary>
    public class CustomSettingsPanel : ABasePanel
    {
        #region Fields

        #region Private

        private HtAccessLogic.Model.CustomData _customData;

        #endregion Private

        #region Controls

        private System.ComponentModel.IContainer components;
        private ICSharpCode.TextEditor.TextEditorControl textCustomData;

        #endregion Controls

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomSettingsPanel"/> class.
        /// </summary>
        public CustomSettingsPanel()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public override void SetData(HtAccessLogic.Model.AHtAccessData data)
        {
            // The cast throws for any data type other than CustomData.
            this._customData = (HtAccessLogic.Model.CustomData)data;
            base.SetData(data);
        }

        /// <summary>
        /// Models to form.
        /// </summary>
        public override void ModelToForm()
        {
            base.ModelToForm();
            // The editor is not data-bound, so edits stay in the control until FormToModel copies
            // them into CustomCode.
            this.textCustomData.Text = this._customData.CustomCode;
        }

        /// <summary>
        /// Forms to model.
        /// </summary>
        public override void FormToModel()
        {
            base.FormToModel();
            // Without this call, text typed into the editor never reaches the model.
            this._customData.CustomCode = this.textCustomData.Text;
        }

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textCustomData = new ICSharpCode.TextEditor.TextEditorControl();
            this.groupBoxContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxContent
            // 
            this.groupBoxContent.Controls.Add(this.textCustomData);
            // 
            // textCustomData
            // 
            this.textCustomData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textCustomData.IsReadOnly = false;
            this.textCustomData.Location = new System.Drawing.Point(3, 16);
            this.textCustomData.Name = "textCustomData";
            this.textCustomData.Size = new System.Drawing.Size(482, 294);
            this.textCustomData.TabIndex = 3;
            // 
            // CustomSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CustomSettingsPanel";
            this.groupBoxContent.ResumeLayout(false);
            this.ResumeLayout(false);

            Logic.BackgroundReplacer.ApplyPanelBackground(this);
        }

        #endregion Designer

        #endregion Public methods
    }
}
