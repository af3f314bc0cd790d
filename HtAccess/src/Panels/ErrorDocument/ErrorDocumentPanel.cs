/*
 * Edits a model holding six error-page values, one text box for each status code 400, 401, 402,
 * 403, 404 and 500. SetData stores the model as ErrorPagesData. Values then move between the model
 * and the text boxes in two ways. ModelToForm and FormToModel copy all six values explicitly, and
 * InitializeBindings adds data bindings that push each edit back to the model as it is typed. The
 * layout comes from the designer code and the resource file.
 */
using System.Windows.Forms;

namespace HtAccess.Panels.ErrorDocument
{
    public class ErrorDocumentPanel : ABasePanel
    {
        #region Fields

        #region Private

        /// <summary>
        /// Set only by SetData, and every other member dereferences it, so SetData has to run
        /// before ModelToForm, FormToModel or InitializeBindings.
        /// </summary>
        private HtAccessLogic.Model.ErrorPagesData _errorData;

        #endregion Private

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelError400;
        private System.Windows.Forms.TextBox textError403;
        private System.Windows.Forms.Label labelError403;
        private System.Windows.Forms.TextBox textError402;
        private System.Windows.Forms.Label labelError402;
        private System.Windows.Forms.TextBox textError401;
        private System.Windows.Forms.Label labelError401;
        private System.Windows.Forms.TextBox textError400;
        private System.Windows.Forms.TextBox textError404;
        private System.Windows.Forms.Label labelError404;
        private System.Windows.Forms.TextBox textError500;
        private System.Windows.Forms.Label labelError500;
        private System.Windows.Forms.PictureBox pictureBox1;

        #endregion Controls

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorDocumentPanel"/> class.
        /// </summary>
        public ErrorDocumentPanel()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Initializes the bindings.
        /// </summary>
        public override void InitializeBindings()
        {
            base.InitializeBindings();
            // Each binding captures the object _errorData refers to at this moment, so a later
            // SetData with a new model does not move these bindings to it. OnPropertyChanged
            // writes the text box value to the property on each change rather than when the field
            // loses focus.
            this.textError400.DataBindings.Add("Text", this._errorData, "Error400", true, DataSourceUpdateMode.OnPropertyChanged);
            this.textError401.DataBindings.Add("Text", this._errorData, "Error401", true, DataSourceUpdateMode.OnPropertyChanged);
            this.textError402.DataBindings.Add("Text", this._errorData, "Error402", true, DataSourceUpdateMode.OnPropertyChanged);
            this.textError403.DataBindings.Add("Text", this._errorData, "Error403", true, DataSourceUpdateMode.OnPropertyChanged);
            this.textError404.DataBindings.Add("Text", this._errorData, "Error404", true, DataSourceUpdateMode.OnPropertyChanged);
            this.textError500.DataBindings.Add("Text", this._errorData, "Error500", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public override void SetData(HtAccessLogic.Model.AHtAccessData data)
        {
            // The cast throws InvalidCastException if the panel is given any other AHtAccessData
            // subtype.
            this._errorData = (HtAccessLogic.Model.ErrorPagesData)data;
            base.SetData(data);
        }

        /// <summary>
        /// Models to form.
        /// </summary>
        public override void ModelToForm()
        {
            // The base state is loaded before the panel's own fields, and FormToModel keeps the
            // same order.
            base.ModelToForm();

            this.textError400.Text = this._errorData.Error400;
            this.textError401.Text = this._errorData.Error401;
            this.textError402.Text = this._errorData.Error402;
            this.textError403.Text = this._errorData.Error403;
            this.textError404.Text = this._errorData.Error404;
            this.textError500.Text = this._errorData.Error500;
        }

        /// <summary>
        /// Forms to model.
        /// </summary>
        public override void FormToModel()
        {
            base.FormToModel();

            // Text is stored as it stands, so an empty box stores an empty string rather than
            // null.
            this._errorData.Error400 = this.textError400.Text;
            this._errorData.Error401 = this.textError401.Text;
            this._errorData.Error402 = this.textError402.Text;
            this._errorData.Error403 = this.textError403.Text;
            this._errorData.Error404 = this.textError404.Text;
            this._errorData.Error500 = this.textError500.Text;
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer code here never creates this container, so this branch only acts if
            // something assigns it elsewhere.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorDocumentPanel));
            this.labelError400 = new System.Windows.Forms.Label();
            this.textError400 = new System.Windows.Forms.TextBox();
            this.textError401 = new System.Windows.Forms.TextBox();
            this.labelError401 = new System.Windows.Forms.Label();
            this.textError402 = new System.Windows.Forms.TextBox();
            this.labelError402 = new System.Windows.Forms.Label();
            this.textError403 = new System.Windows.Forms.TextBox();
            this.labelError403 = new System.Windows.Forms.Label();
            this.textError404 = new System.Windows.Forms.TextBox();
            this.labelError404 = new System.Windows.Forms.Label();
            this.textError500 = new System.Windows.Forms.TextBox();
            this.labelError500 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBoxContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxContent
            // 
            resources.ApplyResources(this.groupBoxContent, "groupBoxContent");
            this.groupBoxContent.Controls.Add(this.pictureBox1);
            this.groupBoxContent.Controls.Add(this.textError500);
            this.groupBoxContent.Controls.Add(this.labelError500);
            this.groupBoxContent.Controls.Add(this.textError404);
            this.groupBoxContent.Controls.Add(this.labelError404);
            this.groupBoxContent.Controls.Add(this.textError403);
            this.groupBoxContent.Controls.Add(this.labelError403);
            this.groupBoxContent.Controls.Add(this.textError402);
            this.groupBoxContent.Controls.Add(this.labelError402);
            this.groupBoxContent.Controls.Add(this.textError401);
            this.groupBoxContent.Controls.Add(this.labelError401);
            this.groupBoxContent.Controls.Add(this.textError400);
            this.groupBoxContent.Controls.Add(this.labelError400);
            // 
            // checkBoxActive
            // 
            resources.ApplyResources(this.checkBoxActive, "checkBoxActive");
            // 
            // labelError400
            // 
            resources.ApplyResources(this.labelError400, "labelError400");
            this.labelError400.Name = "labelError400";
            // 
            // textError400
            // 
            resources.ApplyResources(this.textError400, "textError400");
            this.textError400.Name = "textError400";
            // 
            // textError401
            // 
            resources.ApplyResources(this.textError401, "textError401");
            this.textError401.Name = "textError401";
            // 
            // labelError401
            // 
            resources.ApplyResources(this.labelError401, "labelError401");
            this.labelError401.Name = "labelError401";
            // 
            // textError402
            // 
            resources.ApplyResources(this.textError402, "textError402");
            this.textError402.Name = "textError402";
            // 
            // labelError402
            // 
            resources.ApplyResources(this.labelError402, "labelError402");
            this.labelError402.Name = "labelError402";
            // 
            // textError403
            // 
            resources.ApplyResources(this.textError403, "textError403");
            this.textError403.Name = "textError403";
            // 
            // labelError403
            // 
            resources.ApplyResources(this.labelError403, "labelError403");
            this.labelError403.Name = "labelError403";
            // 
            // textError404
            // 
            resources.ApplyResources(this.textError404, "textError404");
            this.textError404.Name = "textError404";
            // 
            // labelError404
            // 
            resources.ApplyResources(this.labelError404, "labelError404");
            this.labelError404.Name = "labelError404";
            // 
            // textError500
            // 
            resources.ApplyResources(this.textError500, "textError500");
            this.textError500.Name = "textError500";
            // 
            // labelError500
            // 
            resources.ApplyResources(this.labelError500, "labelError500");
            this.labelError500.Name = "labelError500";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // ErrorDocumentPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ErrorDocumentPanel";
            this.groupBoxContent.ResumeLayout(false);
            this.groupBoxContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

            Logic.BackgroundReplacer.ApplyPanelBackground(this);
        }

        #endregion Designer

        #endregion Public methods
    }
}
