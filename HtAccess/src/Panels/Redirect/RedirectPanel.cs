/*
 * Lists redirect rules from a RedirectData model in a three-column ListView and lets the user add,
 * edit, delete, reorder, bulk-edit, import and export them. Every action changes
 * _redirectData.Items directly and then calls UpdateTable. UpdateTable rebuilds all rows from the
 * model, restores a pending selection through _selectedIndex and refreshes the toolbar, so the
 * list is only a view of the model. Toolbar buttons and context menu items share handlers and get
 * the same enabled state from UpdateToolbar. CSV import and export go through CSVFiles, converting
 * each row with FromCSVArray or ToCSVArray.
 */
using DALogic;
using DALogic.Extensions;
using DALogic.FileLogic;
using HtAccessLogic.Model.Redirect;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace HtAccess.Panels.Redirect
{
    public class RedirectPanel : ABasePanel
    {
        #region Fields

        #region Private

        /// <summary>
        /// Model set by SetData. The handlers edit its Items list in place, which is why
        /// FormToModel has nothing of its own to copy.
        /// </summary>
        private RedirectData _redirectData;
        /// <summary>
        /// Row to select after the next UpdateTable, or -1 for none. UpdateTable consumes it and
        /// resets it to -1.
        /// </summary>
        private int _selectedIndex = -1;

        #endregion Private

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listViewItems;
        private System.Windows.Forms.ColumnHeader colSrc;
        private System.Windows.Forms.ColumnHeader colTarget;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton buttonNewUser;
        private System.Windows.Forms.ToolStripButton buttonEditUser;
        private System.Windows.Forms.ToolStripButton buttonDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton buttonUp;
        private System.Windows.Forms.ToolStripButton buttonDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton buttonImport;
        private System.Windows.Forms.ToolStripButton buttonExport;
        private System.Windows.Forms.ToolStripButton buttonBulkEdit;
        private System.Windows.Forms.SaveFileDialog exportCSVFileDialog;
        private System.Windows.Forms.OpenFileDialog importCSVFileDialog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem itemNew;
        private System.Windows.Forms.ToolStripMenuItem itemEdit;
        private System.Windows.Forms.ToolStripMenuItem itemDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem upToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton buttonDebug;

        #endregion Controls

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RedirectPanel"/> class.
        /// </summary>
        public RedirectPanel()
        {
            this.InitializeComponent();
            // The debug button is created and wired by the designer code but hidden here, so its
            // handler cannot be reached through the visible toolbar.
            this.buttonDebug.Visible = false;
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public override void SetData(HtAccessLogic.Model.AHtAccessData data)
        {
            this._redirectData = (RedirectData)data;
            base.SetData(data);
            // Refreshes the enabled states for the new model. ModelToForm still has to run to fill
            // the rows.
            this.UpdateToolbar();
        }

        /// <summary>
        /// Updates the toolbar.
        /// </summary>
        private void UpdateToolbar()
        {
            // Everything starts disabled and is turned back on by selection count. No selection
            // leaves all off. One row enables edit, delete, up and down. Two or more enable only
            // delete, because edit and move act on a single row. New is never touched here, so it
            // stays available.
            this.buttonDelete.Enabled = false;
            this.buttonEditUser.Enabled = false;
            this.buttonUp.Enabled = false;
            this.buttonDown.Enabled = false;

            this.itemEdit.Enabled = false;
            this.itemDelete.Enabled = false;
            this.upToolStripMenuItem.Enabled = false;
            this.downToolStripMenuItem.Enabled = false;

            int selectedCount = this.listViewItems.SelectedIndices.Count;
            if (selectedCount == 1)
            {
                this.buttonEditUser.Enabled = true;
                this.buttonDelete.Enabled = true;
                this.buttonUp.Enabled = true;
                this.buttonDown.Enabled = true;

                this.itemEdit.Enabled = true;
                this.itemDelete.Enabled = true;
                this.upToolStripMenuItem.Enabled = true;
                this.downToolStripMenuItem.Enabled = true;
            }
            if (selectedCount > 1)
            {
                this.buttonDelete.Enabled = true;
                this.itemDelete.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonNewUser control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonNewUser_Click(object sender, EventArgs e)
        {
            EditRedirectDlg dlg = new EditRedirectDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Add appends, so after the rebuild the new rule is the last row, which is the row
                // scrolled into view next.
                this._redirectData.Items.Add(dlg.RedirectItem);
                this.UpdateTable();
                this.listViewItems.EnsureVisible(this.listViewItems.Items.Count - 1);
            }
            // Disposed on both OK and Cancel, because a form shown with ShowDialog is not disposed
            // when it closes.
            dlg.Dispose();
        }

        /// <summary>
        /// Models to form.
        /// </summary>
        public override void ModelToForm()
        {
            base.ModelToForm();
            this.UpdateTable();
        }

        /// <summary>
        /// Updates the table.
        /// </summary>
        private void UpdateTable()
        {
            // Rows are rebuilt from scratch, so a row index equals its index in Items, which the
            // handlers rely on when they use SelectedIndices to address the model.
            this.listViewItems.Items.Clear();
            foreach (var item in this._redirectData.Items)
            {
                ListViewItem newItem = new ListViewItem();
                newItem.Text = item.SourceUrl;
                newItem.SubItems.Add(item.TargetUrl);
                newItem.SubItems.Add(item.GetRedirectString());

                this.listViewItems.Items.Add(newItem);
            }

            if (this._selectedIndex != -1)
            {
                if (this.listViewItems.Items.Count > 0)
                {
                    // Clamps an index left stale by deletions. Example: deleting rows 3 and 4 of
                    // five sets the pending index to 3; only rows 0 to 2 remain, so row 2 becomes
                    // selected.
                    if (this._selectedIndex > this.listViewItems.Items.Count - 1)
                        this._selectedIndex = this.listViewItems.Items.Count - 1;
                    this.listViewItems.Items[this._selectedIndex].Selected = true;
                    // Focuses the list so the selection shows as active, then scrolls the restored
                    // row into view.
                    this.listViewItems.Select();
                    this.listViewItems.SelectedItems[0].EnsureVisible();
                }

                // Reset even when the list is empty, so an index never carries over to a later
                // rebuild.
                this._selectedIndex = -1;
            }

            // Clearing the rows drops the selection, so the toolbar is recomputed after the
            // rebuild.
            this.UpdateToolbar();
        }

        /// <summary>
        /// Forms to model.
        /// </summary>
        public override void FormToModel()
        {
            // Nothing more to copy, because list edits have already changed _redirectData.Items
            // directly.
            base.FormToModel();
        }

        /// <summary>
        /// Handles the Click event of the buttonEditUser control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonEditUser_Click(object sender, EventArgs e)
        {
            // Also reached by double-click and the context menu, where nothing may be selected.
            // With several rows selected, only the first one is edited.
            if (this.listViewItems.SelectedIndices.Count == 0)
                return;

            int index = this.listViewItems.SelectedIndices[0];

            // The dialog edits a copy, so Cancel leaves the model untouched. On OK the result is
            // applied to the existing item with SetData rather than replacing the item in the
            // list.
            EditRedirectDlg dlg = new EditRedirectDlg(this._redirectData.Items[index].CopyObject());
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Keeps the edited row selected after UpdateTable rebuilds the list.
                this._selectedIndex = index;
                this._redirectData.Items[index].SetData(dlg.RedirectItem);
                this.UpdateTable();
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Handles the Click event of the buttonDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (this.listViewItems.SelectedIndices.Count == 0)
                return;

            // Deletion needs a Yes answer. On No, nothing changes and the selection stays.
            if (MessageBox.Show(Properties.Resources.DeleteSelectedItems, CommonRes.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The lowest selected index is kept, so the row that moves into its place is
                // selected after the rebuild.
                this._selectedIndex = this.listViewItems.SelectedIndices[0];
                // Walks the selection from the last entry down, so each RemoveAt happens above any
                // index still to be removed and none of them shift. This relies on SelectedIndices
                // listing rows in ascending order and on the rows not being rebuilt until the loop
                // ends.
                for (int i = this.listViewItems.SelectedIndices.Count - 1; i >= 0; i--)
                {
                    int index = this.listViewItems.SelectedIndices[i];
                    this._redirectData.Items.RemoveAt(index);
                }
                this.UpdateTable();
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonUp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            if (this.listViewItems.SelectedIndices.Count == 0)
                return;

            // Only the first selected row moves. Example: moving row 2 up swaps Items 2 and 1 and
            // reselects row 1. Row 0 returns early because there is nothing above it.
            int index1 = this.listViewItems.SelectedIndices[0];
            int index2 = index1 - 1;
            if (index1 == 0)
                return;

            this._selectedIndex = index2;

            this._redirectData.Items.Swap(index1, index2);
            this.UpdateTable();
        }

        /// <summary>
        /// Handles the Click event of the buttonDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            if (this.listViewItems.SelectedIndices.Count == 0)
                return;

            int index1 = this.listViewItems.SelectedIndices[0];
            int index2 = index1 + 1;
            // The last row has nothing below it, so this returns without changing the selection or
            // the model.
            if (index1 == this.listViewItems.Items.Count - 1)
                return;

            this._selectedIndex = index2;

            this._redirectData.Items.Swap(index1, index2);

            this.UpdateTable();
        }

        /// <summary>
        /// Handles the Click event of the buttonBulkEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonBulkEdit_Click(object sender, EventArgs e)
        {
            // The dialog receives the live model, and the panel replaces its items only on OK.
            BulkRedirectEditDlg dlg = new BulkRedirectEditDlg(this._redirectData);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Items are cleared and refilled with CopyObject results of the exported rules. No
                // index is set, so the selection is lost after the rebuild.
                RedirectData data = dlg.Data.ExportData();

                this._redirectData.Items.Clear();
                foreach (RedirectItem item in data.Items)
                {
                    this._redirectData.Items.Add(item.CopyObject());
                }
                this.UpdateTable();
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the listViewItems control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void listViewItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateToolbar();
        }

        /// <summary>
        /// Handles the Click event of the buttonDebug control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonDebug_Click(object sender, EventArgs e)
        {
            // Appends ten sample rules, src0/target0 through src9/target9, each built with 0 as
            // the third argument.
            for (int i = 0; i < 10; i++)
            {
                RedirectItem item = new RedirectItem("src" + i.ToString(), "target" + i.ToString(), 0);
                this._redirectData.Items.Add(item);
            }

            this.UpdateTable();
        }

        /// <summary>
        /// Handles the Click event of the buttonImport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            if (importCSVFileDialog.ShowDialog() == DialogResult.OK)
            {
                CSVFiles csv = new CSVFiles();
                try
                {
                    int itemCounter = 0;
                    // The separator is guessed from the whole file's text, and then the file is
                    // read again row by row with it.
                    string seperator = csv.GuessSeperator(TextFiles.LoadTextFile(this.importCSVFileDialog.FileName));
                    foreach (var item in csv.ReadCSVFile(this.importCSVFileDialog.FileName, seperator))
                    {
                        RedirectItem redirectItem = new RedirectItem();
                        // A row that FromCSVArray rejects with an exception is skipped without a
                        // message and not counted, so the reported count can be lower than the
                        // number of rows.
                        try
                        {
                            redirectItem.FromCSVArray(item);
                            // Rules go straight into the model, so rows read before a later error
                            // in the outer block stay in the list.
                            this._redirectData.Items.Add(redirectItem);
                            ++itemCounter;
                        }
                        catch
                        {
                        }
                    }

                    MessageBox.Show(itemCounter.ToString() + " " + Properties.Resources.RedirectPanel_ImportSuccess, CommonRes.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch
                {
                    MessageBox.Show(Properties.Resources.RedirectPanel_ErrorCSV, CommonRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Runs after both success and failure, so the table shows whatever was added.
                this.UpdateTable();
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonExport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            if (exportCSVFileDialog.ShowDialog() == DialogResult.OK)
            {
                CSVFiles csv = new CSVFiles();
                // All rows are built from ToCSVArray before writing. The file is always written
                // with ';' as separator, whatever separator import would guess for it.
                List<string[]> items = new List<string[]>();
                foreach (RedirectItem item in this._redirectData.Items)
                {
                    items.Add(item.ToCSVArray());
                }

                try
                {
                    csv.SaveCSVFile(items, this.exportCSVFileDialog.FileName, ";");
                }
                catch
                {
                    MessageBox.Show(CommonRes.ErrorWritingFile, CommonRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning here skips the success message after a failed write.
                    return;
                }

                MessageBox.Show(Properties.Resources.RedirectPanel_ExportSuccess, CommonRes.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Handles the KeyPress event of the listViewItems control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyPressEventArgs"/> instance containing the event data.</param>
        private void listViewItems_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Handles the KeyDown event of the listViewItems control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void listViewItems_KeyDown(object sender, KeyEventArgs e)
        {
            // Reuses the delete handler with null arguments, which it never reads. It still checks
            // for a selection and asks for confirmation.
            if (e.KeyCode == Keys.Delete)
            {
                this.buttonDelete_Click(null, null);
            }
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
        /// Besides layout, this wires double-click and the context-menu items to the same handlers
        /// as the toolbar buttons. It also creates components to hold the context menu, which
        /// Dispose later releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RedirectPanel));
            this.listViewItems = new System.Windows.Forms.ListView();
            this.colSrc = new System.Windows.Forms.ColumnHeader();
            this.colTarget = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.buttonNewUser = new System.Windows.Forms.ToolStripButton();
            this.buttonEditUser = new System.Windows.Forms.ToolStripButton();
            this.buttonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonUp = new System.Windows.Forms.ToolStripButton();
            this.buttonDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonBulkEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonImport = new System.Windows.Forms.ToolStripButton();
            this.buttonExport = new System.Windows.Forms.ToolStripButton();
            this.exportCSVFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.importCSVFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.itemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.itemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.upToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonDebug = new System.Windows.Forms.ToolStripButton();
            this.groupBoxContent.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxContent
            // 
            resources.ApplyResources(this.groupBoxContent, "groupBoxContent");
            this.groupBoxContent.Controls.Add(this.listViewItems);
            this.groupBoxContent.Controls.Add(this.toolStrip1);
            // 
            // checkBoxActive
            // 
            resources.ApplyResources(this.checkBoxActive, "checkBoxActive");
            // 
            // listViewItems
            // 
            resources.ApplyResources(this.listViewItems, "listViewItems");
            this.listViewItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSrc,
            this.colTarget,
            this.colType});
            this.listViewItems.ContextMenuStrip = this.contextMenuStrip;
            this.listViewItems.FullRowSelect = true;
            this.listViewItems.GridLines = true;
            this.listViewItems.Name = "listViewItems";
            this.listViewItems.UseCompatibleStateImageBehavior = false;
            this.listViewItems.View = System.Windows.Forms.View.Details;
            this.listViewItems.SelectedIndexChanged += new System.EventHandler(this.listViewItems_SelectedIndexChanged);
            this.listViewItems.DoubleClick += new System.EventHandler(this.buttonEditUser_Click);
            this.listViewItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewItems_KeyDown);
            this.listViewItems.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listViewItems_KeyPress);
            // 
            // colSrc
            // 
            resources.ApplyResources(this.colSrc, "colSrc");
            // 
            // colTarget
            // 
            resources.ApplyResources(this.colTarget, "colTarget");
            // 
            // colType
            // 
            resources.ApplyResources(this.colType, "colType");
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonNewUser,
            this.buttonEditUser,
            this.buttonDelete,
            this.toolStripSeparator1,
            this.buttonUp,
            this.buttonDown,
            this.toolStripSeparator2,
            this.buttonBulkEdit,
            this.toolStripSeparator3,
            this.buttonImport,
            this.buttonExport,
            this.buttonDebug});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // buttonNewUser
            // 
            resources.ApplyResources(this.buttonNewUser, "buttonNewUser");
            this.buttonNewUser.Name = "buttonNewUser";
            this.buttonNewUser.Click += new System.EventHandler(this.buttonNewUser_Click);
            // 
            // buttonEditUser
            // 
            resources.ApplyResources(this.buttonEditUser, "buttonEditUser");
            this.buttonEditUser.Name = "buttonEditUser";
            this.buttonEditUser.Click += new System.EventHandler(this.buttonEditUser_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // buttonBulkEdit
            // 
            resources.ApplyResources(this.buttonBulkEdit, "buttonBulkEdit");
            this.buttonBulkEdit.Name = "buttonBulkEdit";
            this.buttonBulkEdit.Click += new System.EventHandler(this.buttonBulkEdit_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // buttonImport
            // 
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonExport
            // 
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // exportCSVFileDialog
            // 
            resources.ApplyResources(this.exportCSVFileDialog, "exportCSVFileDialog");
            // 
            // importCSVFileDialog
            // 
            resources.ApplyResources(this.importCSVFileDialog, "importCSVFileDialog");
            // 
            // contextMenuStrip
            // 
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemNew,
            this.itemEdit,
            this.itemDelete,
            this.toolStripMenuItem1,
            this.upToolStripMenuItem,
            this.downToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            // 
            // itemNew
            // 
            resources.ApplyResources(this.itemNew, "itemNew");
            this.itemNew.Name = "itemNew";
            this.itemNew.Click += new System.EventHandler(this.buttonNewUser_Click);
            // 
            // itemEdit
            // 
            resources.ApplyResources(this.itemEdit, "itemEdit");
            this.itemEdit.Name = "itemEdit";
            this.itemEdit.Click += new System.EventHandler(this.buttonEditUser_Click);
            // 
            // itemDelete
            // 
            resources.ApplyResources(this.itemDelete, "itemDelete");
            this.itemDelete.Name = "itemDelete";
            this.itemDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // upToolStripMenuItem
            // 
            resources.ApplyResources(this.upToolStripMenuItem, "upToolStripMenuItem");
            this.upToolStripMenuItem.Name = "upToolStripMenuItem";
            this.upToolStripMenuItem.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // downToolStripMenuItem
            // 
            resources.ApplyResources(this.downToolStripMenuItem, "downToolStripMenuItem");
            this.downToolStripMenuItem.Name = "downToolStripMenuItem";
            this.downToolStripMenuItem.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonDebug
            // 
            resources.ApplyResources(this.buttonDebug, "buttonDebug");
            this.buttonDebug.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDebug.Name = "buttonDebug";
            this.buttonDebug.Click += new System.EventHandler(this.buttonDebug_Click);
            // 
            // RedirectPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RedirectPanel";
            this.groupBoxContent.ResumeLayout(false);
            this.groupBoxContent.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

            Logic.BackgroundReplacer.ApplyPanelBackground(this);
        }

        #endregion Designer

        #endregion Public methods
    }
}
