using DALogic;
using FTP.UI;
using HtAccess.Panels;
using HtAccessLogic;
using HtAccessLogic.Model;
using System;
using System.IO;
using System.Windows.Forms;

namespace HtAccess
{
    /// <summary>
    /// The main window: the editing panels in tabs and the file, export, clipboard and FTP
    /// commands. It listens to ProjectLogic.INSTANCE and refills the panels when the model changes.
    /// </summary>
    public partial class MainForm : Form, IModelListener
    {
        #region Fields

        #region Private

        private ABasePanel[] _panels;
        /// <summary>
        /// True while the panels are refilled from the model, so those changes do not make the
        /// project dirty.
        /// </summary>
        private bool _refilling = false;

        #endregion Private

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm"/> class on a new project.
        /// </summary>
        public MainForm()
        {
            this.InitializeComponent();

            this._panels = new ABasePanel[] { this.errorDocumentPanel, this.redirectPanel, this.customSettingsPanel };
            this.InitializePanel(this.errorDocumentPanel, ErrorPagesData.ERRORDOC);
            this.InitializePanel(this.redirectPanel, HtAccessLogic.Model.Redirect.RedirectData.REDIRECT);
            this.InitializePanel(this.customSettingsPanel, CustomData.CUSTOMDATA);

            ProjectLogic.INSTANCE.Listeners.Add(this);
            ProjectLogic.INSTANCE.New();
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Refills the panels when the model was replaced and shows the file name and dirty
        /// state in the title.
        /// </summary>
        /// <param name="type">The notification type.</param>
        /// <param name="obj">The attached object.</param>
        public void Update(ProjectLogic.NotificationType type, object obj)
        {
            if (type == ProjectLogic.NotificationType.DATACHANGE || type == ProjectLogic.NotificationType.FIELD_UPDATE)
            {
                this._refilling = true;
                foreach (ABasePanel panel in this._panels)
                    panel.ModelToForm();
                this._refilling = false;
            }

            string fileName = ProjectLogic.INSTANCE.GetShownFileName();
            if (fileName == "")
                fileName = Properties.Resources.MainForm_txtMainFrmSave2;
            this.Text = ProjectLogic.INSTANCE.Model.ProgName + " - " + fileName + (ProjectLogic.INSTANCE.Dirty ? " *" : "");
        }

        /// <summary>
        /// Starts a new project.
        /// </summary>
        public void NewProject()
        {
            ProjectLogic.INSTANCE.New();
        }

        /// <summary>
        /// Opens a project file.
        /// </summary>
        /// <param name="fileName">The project file.</param>
        public void OpenProject(string fileName)
        {
            ProjectLogic.INSTANCE.Load(fileName);
        }

        /// <summary>
        /// Saves the project under its file name, or asks for one if it was never saved.
        /// </summary>
        /// <returns>False if the user cancelled the save dialog.</returns>
        public bool SaveProject()
        {
            if (!ProjectLogic.INSTANCE.Saved)
            {
                this.saveFileDialog.FileName = ProjectLogic.INSTANCE.GetShownFileName();
                if (this.saveFileDialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                this.SaveProjectAs(this.saveFileDialog.FileName);
                return true;
            }

            this.FormToModel();
            ProjectLogic.INSTANCE.Save();
            return true;
        }

        /// <summary>
        /// Saves the project under a new file name.
        /// </summary>
        /// <param name="fileName">The project file.</param>
        public void SaveProjectAs(string fileName)
        {
            this.FormToModel();
            ProjectLogic.INSTANCE.SaveAs(fileName);
        }

        /// <summary>
        /// Writes .htaccess (and .htpasswd) into a folder, which is then opened.
        /// </summary>
        /// <param name="folder">The folder.</param>
        public void Export(string folder)
        {
            this.FormToModel();
            ProjectLogic.INSTANCE.ExportToFiles(folder, false);
        }

        /// <summary>
        /// Puts the generated .htaccess on the clipboard.
        /// </summary>
        public void CopyToClipboard()
        {
            this.FormToModel();
            Clipboard.SetDataObject(ProjectLogic.INSTANCE.GenerateHtAccess(), true);
        }

        /// <summary>
        /// Exports to a temporary folder and opens the FTP upload dialog on the exported .htaccess
        /// with the project's FTP profile; the profile chosen there is stored in the project.
        /// </summary>
        public void UploadByFtp()
        {
            this.FormToModel();
            string folder = ProjectLogic.INSTANCE.ExportToTemp();
            if (folder == null)
            {
                MessageBox.Show(Properties.Resources.MainForm_ErrorTempFolder, CommonRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DataModel model = ProjectLogic.INSTANCE.Model;
            FTPFileUploadDialog dlg = new FTPFileUploadDialog();
            dlg.LocalFile = Path.Combine(folder, Consts.HTACCESS_FILE);
            dlg.FileName = Consts.HTACCESS_FILE;
            dlg.FtpProfileID = model.FtpProfileID;
            dlg.ShowDialog(this);

            if (dlg.FtpProfileID != model.FtpProfileID)
            {
                model.FtpProfileID = dlg.FtpProfileID;
                ProjectLogic.INSTANCE.MakeDirty();
            }
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Gives a panel its function and marks the project dirty when the user changes the panel.
        /// </summary>
        /// <param name="panel">The panel.</param>
        /// <param name="dataType">The function's data type.</param>
        private void InitializePanel(ABasePanel panel, string dataType)
        {
            panel.SetData(ProjectLogic.INSTANCE.GetFunction(dataType));
            panel.InitializeBindings();
            this.WatchChanges(panel);
        }

        /// <summary>
        /// Marks the project dirty on text and check changes, toolbar and context menu commands
        /// and list edits inside the control.
        /// </summary>
        /// <param name="parent">The control.</param>
        private void WatchChanges(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                control.TextChanged += this.Panel_Changed;
                if (control is CheckBox)
                    ((CheckBox)control).CheckedChanged += this.Panel_Changed;
                if (control is ToolStrip)
                    ((ToolStrip)control).ItemClicked += (sender, e) => this.Panel_Changed(sender, e);
                if (control.ContextMenuStrip != null)
                    control.ContextMenuStrip.ItemClicked += (sender, e) => this.Panel_Changed(sender, e);
                if (control is ListView)
                {
                    control.DoubleClick += this.Panel_Changed;
                    control.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Delete) this.Panel_Changed(sender, e); };
                }
                this.WatchChanges(control);
            }
        }

        /// <summary>
        /// Copies all panels into the model.
        /// </summary>
        private void FormToModel()
        {
            foreach (ABasePanel panel in this._panels)
                panel.FormToModel();
        }

        /// <summary>
        /// Asks whether to save a changed project before it is dropped.
        /// </summary>
        /// <returns>False if the user cancelled.</returns>
        private bool AskSave()
        {
            this.FormToModel();
            if (!ProjectLogic.INSTANCE.Dirty)
                return true;

            string question = string.Format(Properties.Resources.MainForm_txtMainFrmSave1, ProjectLogic.INSTANCE.GetShownFileName());
            switch (MessageBox.Show(this, question, CommonRes.Confirmation, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    return this.SaveProject();
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        #endregion Private methods

        #region Events

        /// <summary>
        /// Marks the project changed unless the panels are being refilled.
        /// </summary>
        private void Panel_Changed(object sender, EventArgs e)
        {
            if (!this._refilling)
                ProjectLogic.INSTANCE.MakeDirty();
        }

        /// <summary>
        /// Starts a new project after asking to save a changed one.
        /// </summary>
        private void menuNew_Click(object sender, EventArgs e)
        {
            if (this.AskSave())
                this.NewProject();
        }

        /// <summary>
        /// Opens a project file chosen in the open dialog after asking to save a changed project.
        /// </summary>
        private void menuOpen_Click(object sender, EventArgs e)
        {
            if (this.AskSave() && this.openFileDialog.ShowDialog(this) == DialogResult.OK)
                this.OpenProject(this.openFileDialog.FileName);
        }

        /// <summary>
        /// Saves the project.
        /// </summary>
        private void menuSave_Click(object sender, EventArgs e)
        {
            this.SaveProject();
        }

        /// <summary>
        /// Saves the project under a file name chosen in the save dialog.
        /// </summary>
        private void menuSaveAs_Click(object sender, EventArgs e)
        {
            this.saveFileDialog.FileName = ProjectLogic.INSTANCE.GetShownFileName();
            if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
                this.SaveProjectAs(this.saveFileDialog.FileName);
        }

        /// <summary>
        /// Exports into a folder chosen in the folder dialog.
        /// </summary>
        private void menuExport_Click(object sender, EventArgs e)
        {
            this.folderBrowserDialog.Description = Properties.Resources.MainForm_Export;
            this.folderBrowserDialog.SelectedPath = ProjectLogic.INSTANCE.Model.LastExportFolder;
            if (this.folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.Export(this.folderBrowserDialog.SelectedPath);
                MessageBox.Show(this, Properties.Resources.MainForm_FileExported, CommonRes.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Copies the generated .htaccess to the clipboard.
        /// </summary>
        private void menuCopy_Click(object sender, EventArgs e)
        {
            this.CopyToClipboard();
            MessageBox.Show(this, Properties.Resources.MainForm_txtMainFrmCopyToClipboard1, CommonRes.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Uploads the generated files by FTP.
        /// </summary>
        private void menuUpload_Click(object sender, EventArgs e)
        {
            this.UploadByFtp();
        }

        /// <summary>
        /// Closes the main window.
        /// </summary>
        private void menuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Asks to save a changed project; Cancel keeps the window open.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.AskSave())
                e.Cancel = true;
        }

        /// <summary>
        /// Stops listening to the model.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ProjectLogic.INSTANCE.Listeners.Remove(this);
        }

        #endregion Events
    }
}
