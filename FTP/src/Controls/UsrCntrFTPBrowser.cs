/*
 * Shows one FTP directory in a details list view and lets the user move between folders and
 * create, rename, delete or change permissions on entries. ReadFromFTPServer rebuilds the list
 * from a fresh FTP.Logic.FTP built from ftpSetting, puts a "[..]" row first and stores the
 * server's directory in currentFolder. Single-clicking a folder writes its full path into
 * ftpSetting.Directories, so the reread on double-click opens it, while the "[..]" row trims
 * currentFolder instead. The menu handlers work on a clone of ftpSetting pointed at currentFolder,
 * run a dialog or a delete, and reread with that clone, which then replaces ftpSetting.
 */
using System;
using System.Windows.Forms;
using FTP.Properties;
using FTP.Logic;
using FTP.UI;
using FTP.Resources;

namespace FTP.Controls
{
    public partial class UsrCntrFTPBrowser : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Setting used for every read; its Directories value decides which folder the next
        /// ReadFromFTPServer lists, and the selection handler changes it in place.
        /// </summary>
        private FTPSetting ftpSetting;

        /// <summary>
        /// Raised after a double-click on a folder or on the "[..]" row has reread the list.
        /// </summary>
        public event EventHandler DirChanged;
        /// <summary>
        /// Raised only when the first selected row is a real entry, not the "[..]" row.
        /// </summary>
        public event EventHandler SelectionChanged;
        public FTP.Logic.FTPSetting FTPSetting
        {
            get { return this.ftpSetting; }
            set { this.ftpSetting = value; }
        }

        public bool MultiSelectItem
        {
            get { return this.listViewFiles.MultiSelect; }
            set { this.listViewFiles.MultiSelect = value; }
        }

        /// <summary>
        /// Read only by the filter in ReadFromFTPServer, so a new value shows on the next read.
        /// </summary>
        private FTPShowType showType;
        public FTPShowType ShowType
        {
            get
            {
                return showType;
            }
            set
            {
                showType = value;
            }
        }

        /// <summary>
        /// False by default, so the constructor adds only the name column; rows already listed get
        /// no size cell until the next read.
        /// </summary>
        private bool showFileSize = false;
        private System.Drawing.Icon icon;

        public System.Drawing.Icon Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        public bool ShowFileSize
        {
            get
            {
                return showFileSize;
            }
            set
            {
                this.showFileSize = value;
                // IndexOfKey gives -1 when no column has the key "size", so setting the same value
                // twice neither adds a second column nor removes a missing one.
                int itemindex = listViewFiles.Columns.IndexOfKey("size");
                if (this.showFileSize)
                {
                    if (itemindex < 0)
                    {
                        this.listViewFiles.Columns.Add("size", FTPResources.Size);
                    }
                }
                else
                {
                    if (itemindex >= 0)
                    {
                        this.listViewFiles.Columns.RemoveAt(itemindex);
                    }
                }
            }
        }

        /// <summary>
        /// Replaced by the server's directory on each successful read; the up row, selection and
        /// menu handlers all build paths from it.
        /// </summary>
        string currentFolder = "";
        public string CurrentFolder
        {
            get { return currentFolder; }
            set { currentFolder = value; }
        }

        string selectedFolder = "";
        public string SelectedFolder
        {
            get { return selectedFolder; }
            set { selectedFolder = value; }
        }

        string selectedFile = "";
        public string SelectedFile
        {
            get { return selectedFile; }
            set { selectedFile = value; }
        }

        /// <summary>
        /// Leaves ftpSetting null until the FTPSetting property or ReadFromFTPServer(FTPSetting)
        /// sets it.
        /// </summary>
        public UsrCntrFTPBrowser()
        {
            this.InitializeComponent();
            this.CommonConstructorMethod();
            // context menu list for the select list
            this.listViewFiles.ContextMenuStrip = this.contextMenuStrip1;
        }

        // constructor
        public UsrCntrFTPBrowser(FTPSetting ftpSetting)
        {
            this.InitializeComponent();
            this.ftpSetting = ftpSetting;
            this.CommonConstructorMethod();
        }

        private void CommonConstructorMethod()
        {
            System.Drawing.Image folderImage = Properties.Resources.folder_network;
            System.Drawing.Image fileImage = Properties.Resources.New_Blank_Document;
            System.Drawing.Image upFolderImage = Properties.Resources.redo;

            // The order of adding fixes the image indexes: 0 folder, 1 file, 2 up row, which
            // ReadFromFTPServer and the double-click handler depend on.
            System.Windows.Forms.ImageList imgList = new System.Windows.Forms.ImageList();
            imgList.Images.Add(folderImage);
            imgList.Images.Add(fileImage);
            imgList.Images.Add(upFolderImage);

            this.showType = FTPShowType.DirsAndFiles;
            this.listViewFiles.SmallImageList = imgList;
            this.listViewFiles.View = System.Windows.Forms.View.Details;
            this.listViewFiles.Columns.Add("name", FTPResources.Name);
            if (this.showFileSize)
            {
                this.listViewFiles.Columns.Add("size", FTPResources.Size);
            }
        }

        /// <summary>
        /// The given setting replaces the current one before the read, so a clone passed in by a
        /// menu handler becomes the control's setting.
        /// </summary>
        public bool ReadFromFTPServer(FTPSetting _ftpSetting)
        {
            this.ftpSetting = _ftpSetting;
            return ReadFromFTPServer();
        }

        public bool ReadFromFTPServer()
        {
            // The list is cleared and the up row added before the try, so after a failed read only
            // "[..]" remains.
            this.listViewFiles.Items.Clear();
            // here we have the file structure for out page.
            ListViewItem upItem = new ListViewItem("[..]", 2);
            // A null Tag marks the up row; every handler tests for null to skip it.
            upItem.Tag = null;
            this.listViewFiles.Items.Add(upItem);

            try
            {
                // A new connection object per read; ReadDir fills both Dir and ListFTPItems.
                FTP.Logic.FTP ftp = new FTP.Logic.FTP(this.ftpSetting);
                ftp.ReadDir();
                currentFolder = ftp.Dir;
                foreach (FTPItem item in ftp.ListFTPItems)
                {
                    // Image index 0 for folders and 1 for files.
                    int itemType = 0;
                    if (!item.IsDirectory)
                    {
                        //file
                        itemType = 1;
                    }
                    ListViewItem newItem = new ListViewItem(item.ItemName, itemType);
                    newItem.Tag = item;
                    // The size cell is added only when the size column is on, keeping cells in
                    // line with columns.
                    if (this.showFileSize)
                    {
                        newItem.SubItems.Add(item.Size.ToString());
                    }
                    // Entries the mode rejects are dropped, e.g. with FilesOnly a folder is never
                    // listed and so can't be opened from this list.
                    switch (showType)
                    {
                        case FTPShowType.FilesOnly:
                            if (!item.IsDirectory)
                            {
                                listViewFiles.Items.Add(newItem);
                            }
                            break;
                        case FTPShowType.DirsOnly:
                            if (item.IsDirectory)
                            {
                                listViewFiles.Items.Add(newItem);
                            }
                            break;
                        case FTPShowType.DirsAndFiles:
                            // this will make sure it will list out all the files
                            listViewFiles.Items.Add(newItem);
                            break;
                    }
                }

                //resize the coloumns.
                this.listViewFiles.AutoResizeColumns(System.Windows.Forms.ColumnHeaderAutoResizeStyle.ColumnContent);
                return true;
            }
            catch (Exception ex)
            {
                // The error is shown and false returned; currentFolder keeps its previous value.
                MessageBox.Show(FTPResources.Error1 + "\n " + ex.Message,
                    FTPResources.FTPUpload_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private void listViewFiles_DoubleClick(object sender, EventArgs e)
        {
            // Only the first selected row is acted on.
            if (this.listViewFiles.SelectedItems.Count > 0)
            {
                // this is if we need to move from a folder
                if (this.listViewFiles.SelectedItems[0].Tag != null)
                {
                    if (((FTPItem)this.listViewFiles.SelectedItems[0].Tag).IsDirectory)
                    {
                        // No path is built here: the selection handler already set
                        // ftpSetting.Directories to the clicked folder, e.g. "/home" plus "docs"
                        // gives "/home/docs", and this read lists it.
                        this.ReadFromFTPServer();
                        if (this.DirChanged != null)
                        {
                            this.DirChanged.Invoke(this, e);
                        }
                    }
                }
                else if (this.listViewFiles.SelectedItems[0].ImageIndex == 2)
                {
                    // Drops the last path segment of the listed folder, e.g. "/home/docs" becomes
                    // "/home"; a selected subfolder does not count. With "/home" pos is 0, and with
                    // no slash it is -1; both give "".
                    int pos = currentFolder.LastIndexOf("/");
                    if (pos > 0)
                    {
                        ftpSetting.Directories = currentFolder.Substring(0, pos);
                    }
                    else
                    {
                        ftpSetting.Directories = "";
                    }
                    // The read lists the parent and sets currentFolder to whatever path the server
                    // reports.
                    this.ReadFromFTPServer();
                    if (this.DirChanged != null)
                    {
                        this.DirChanged.Invoke(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on both selecting and deselecting; it does nothing when the first selected row is
        /// the up row or nothing is selected.
        /// </summary>
        private void listViewFiles_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // if statement to check for selected items when that changed let me know
            if ((this.listViewFiles.SelectedItems.Count > 0) && (this.listViewFiles.SelectedItems[0].Tag != null))
            {
                if (((FTPItem)this.listViewFiles.SelectedItems[0].Tag).IsDirectory)
                {
                    this.SelectedFolder = e.Item.Text;
                    // Changes the shared setting on a single click, e.g. currentFolder "/pub" and
                    // folder "img" give "/pub/img"; with currentFolder "" it gives "/img".
                    ftpSetting.Directories = this.currentFolder + "/" + e.Item.Text;
                }
                else
                {
                    // SelectedFolder keeps its old value when a file is picked, and SelectedFile
                    // when a folder is picked.
                    SelectedFile = e.Item.Text;
                }
                SelectionChanged?.Invoke(sender, e);
            }
        }

        private void changePermissionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listViewFiles.SelectedItems.Count > 0)
            {
                // The up row has a null Tag, so choosing the command on it does nothing.
                FTPItem fi = (FTPItem)this.listViewFiles.SelectedItems[0].Tag;
                // Works on a clone set to the listed folder, where the selected item lies, so
                // ftpSetting is left unchanged.
                FTPSetting copyFTPSettings = ftpSetting.Clone();
                copyFTPSettings.Directories = this.currentFolder;
                if (fi != null)
                {
                    FrmPermissions permdialog = new FrmPermissions(fi, copyFTPSettings);
                    if (icon != null)
                    {
                        permdialog.Icon = icon;
                    }
                    // The list is reread only on OK, and the clone then becomes the control's
                    // setting.
                    if (permdialog.ShowDialog() == DialogResult.OK)
                    {
                        this.ReadFromFTPServer(copyFTPSettings);

                    }
                }//if FTP item!=null
            }
        }

        private void newDirToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without a selection the clone keeps ftpSetting.Directories as it is, which may
            // already be a subfolder path set by an earlier click.
            FTPSetting copyFTPSettings = ftpSetting.Clone();
            string newName = "";
            if (this.listViewFiles.SelectedItems.Count > 0)
            {
                // The selected row's text, "[..]" included, is handed to the dialog as its
                // starting name.
                newName = this.listViewFiles.SelectedItems[0].Text;
                copyFTPSettings.Directories = this.currentFolder;
            }
            NewDirRename newDirDialog = new NewDirRename(new FTP.Logic.FTP(copyFTPSettings), newName);
            if (icon != null)
            {
                newDirDialog.Icon = icon;
            }
            if (newDirDialog.ShowDialog() == DialogResult.OK)
            {
                this.ReadFromFTPServer(copyFTPSettings);

            }
        }

        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FTPSetting copyFTPSettings = ftpSetting.Clone();
            if (this.listViewFiles.SelectedItems.Count > 0)
            {
                // A null Tag means the up row, and nothing is renamed.
                FTPItem fi = (FTPItem)this.listViewFiles.SelectedItems[0].Tag;
                if (fi != null)
                {
                    copyFTPSettings.Directories = this.currentFolder;
                    NewDirRename newDirDialog = new NewDirRename(
                        new FTP.Logic.FTP(copyFTPSettings),
                        fi);
                    newDirDialog.Icon = icon;
                    if (newDirDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Reread with the clone only on OK, so the clone replaces ftpSetting.
                        this.ReadFromFTPServer(copyFTPSettings);

                    }
                }
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The clone is made before the selection check, so nothing else changes when no row is
            // selected.
            FTPSetting copyFTPSettings = ftpSetting.Clone();
            if (this.listViewFiles.SelectedItems.Count > 0)
            {
                if (MessageBox.Show(FTPResources.FTPDelete, FTPResources.FTPDeleteCaption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Names are deleted relative to the listed folder, not the subfolder path a
                    // click may have stored in ftpSetting.
                    copyFTPSettings.Directories = this.currentFolder;
                    FTP.Logic.FTP newFTP = new Logic.FTP(copyFTPSettings);



                    // One connection serves every selected item, and the "[..]" entry is skipped.
                    // A delete the server refuses is shown, and the loop goes on with the next
                    // item; the list is reread once after the loop.
                    foreach (ListViewItem item in this.listViewFiles.SelectedItems)
                    {
                        // The up row has a null Tag and is passed over.
                        FTPItem fi = (FTPItem)item.Tag;
                        if (fi == null)
                        {
                            continue;
                        }
                        try
                        {
                            if (fi.IsDirectory)
                            {
                                newFTP.deleteDirectory(fi.ItemName);
                            }
                            else
                            {
                                newFTP.deleteFile(fi.ItemName);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The message names the failing entry and whether it was a folder or a
                            // file.
                            MessageBox.Show((fi.IsDirectory ? FTPResources.FTP_ErrorDeleteFolder : FTPResources.FTP_ErrorDeleteFile) + " " + ex.Message + ": " + fi.ItemName,
                                FTPResources.FTPUpload_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // The list is reread even when some deletes failed, so it shows what is really
                    // left on the server.
                    this.ReadFromFTPServer(copyFTPSettings);
                }
            }

        }
    }
}
