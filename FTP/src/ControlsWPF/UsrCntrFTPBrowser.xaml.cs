/*
 * Shows the contents of an FTP directory in a Telerik grid, and lets the user open subfolders, go
 * up through the "[..]" row, and create, rename, delete and set permissions on entries. Every
 * change of place or content ends by assigning a new FTPSetting, whose setter records the current
 * folder and replaces the view model and DataContext, so that assignment is how the list reloads.
 * Mouse movement keeps track of the row under the pointer, which double-click, the context menu
 * and the edit checks read. Server operations work on a clone of the setting reset to
 * currentFolder, because selecting a directory rewrites ftpSetting.Directories to the selected
 * subfolder path.
 */
namespace FTP.ControlsWPF
{
    using FTP.Logic;
    using Microsoft.Win32;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using FTP.ViewModel;
    using Telerik.Windows.Data;
    using Telerik.Windows.Input;
    using FTP.Resources;
    using FTP.UIWPF;

    /// <summary>
    /// Interaktionslogik für UsrCntrFTPBrowser.xaml
    /// </summary>
    public partial class UsrCntrFTPBrowser : UserControl, IUsrCntrFTPBrowsweService
    {
        /// <summary>
        /// Replaced by a new instance on each FTPSetting assignment, so code that reads it after a
        /// reload sees the new listing's collection.
        /// </summary>
        private UsrCntrFTPBrowserViewModel viewModel;
        /// <summary>
        /// The folder whose contents are listed, set only by the FTPSetting setter, unlike
        /// ftpSetting.Directories, which a directory selection overwrites.
        /// </summary>
        private string currentFolder;
        private FTPSetting ftpSetting;
        /// <summary>
        /// Row under the pointer, or null when the pointer is over no row or over the grid's
        /// new-row placeholder.
        /// </summary>
        private FTPItem ftpItemBeneathMouse;
        /// <summary>
        /// Suffix counter for createNewFolderName, reset to 0 by NewDir before each search for a
        /// free name.
        /// </summary>
        private int zaehler = 0;

        /// <summary>
        /// Holds only the selected folder's name, not its full path.
        /// </summary>
        private string selectedFolder = "";
        public string SelectedFolder { 
            get { return selectedFolder; }
            set { selectedFolder = value; }
        }
        private string selectedFile = "";
        public string SelectedFile
        {
            get => selectedFile;
            set => selectedFile = value;
        }
        public event EventHandler DirChanged;
        public event EventHandler SelectionChanged;

        public string CurrentFolder { get => this.currentFolder; }
        public FTPSetting FTPSetting
        {
            get => ftpSetting;
            // Reads FTPShowType, ShowFileSize and ShowPermissions at the moment of assignment, so
            // they must be set before FTPSetting and take effect only on the next assignment; the
            // value must not be null, since Directories is read from it.
            set
            {
                this.ftpSetting = value;
                this.currentFolder = ftpSetting.Directories;
                viewModel = new UsrCntrFTPBrowserViewModel(this, FTPSetting, FTPShowType, ShowFileSize, ShowPermissions);
                DataContext = viewModel;
            }
        }

        public FTPShowType FTPShowType { get; set; }

        public bool ShowFileSize { get; set; }
        public bool ShowPermissions { get; set; }

        public UsrCntrFTPBrowser()
        {
            InitializeComponent();
            // Registered with handledEventsToo set to true, so pointer tracking still runs when
            // the grid itself marks MouseMove as handled.
            gridViewFTPBrowser.AddHandler(MouseMoveEvent, new MouseEventHandler(gridViewFTPBrowser_MouseMove), true);
        }
        public UsrCntrFTPBrowser(FTPSetting fTPSetting)
        {
            InitializeComponent();
            gridViewFTPBrowser.AddHandler(MouseMoveEvent, new MouseEventHandler(gridViewFTPBrowser_MouseMove), true);
            // With this constructor the three show properties still hold their defaults when the
            // view model is built.
            FTPSetting = fTPSetting;
        }

        public void WarningFTPConnectionError(string exceptionMessage)
        {
            var res = MessageBox.Show(FTPResources.Error1 + "\n " + exceptionMessage,
                           FTPResources.FTPUpload_Error, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        private void gridViewFTPBrowser_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (ftpItemBeneathMouse != null)
            {
                // Makes the row under the pointer the only selection; setting SelectedItem runs
                // SelectionChanged, which for a subfolder stores currentFolder + "/" + name in
                // ftpSetting.Directories.
                gridViewFTPBrowser.SelectedItems.Clear();
                gridViewFTPBrowser.CurrentItem = ftpItemBeneathMouse;
                gridViewFTPBrowser.SelectedItem = ftpItemBeneathMouse;

                if (ftpItemBeneathMouse.IsDirectory && !String.IsNullOrWhiteSpace(ftpItemBeneathMouse.ItemName))
                {
                    FTPSetting temp = ftpSetting.Clone();
                    // Going up cuts off the last path segment: "/pub/docs" gives lastSlash 4 and
                    // "/pub"; "/pub" gives lastSlash 0 and "docs" gives -1, and both of these
                    // become "".
                    if (ftpItemBeneathMouse.ItemName == "[..]")
                    {
                        temp.Directories = currentFolder;
                        var lastSlash = temp.Directories.LastIndexOf("/");
                        if (lastSlash > 0)
                        {
                            temp.Directories = temp.Directories.Substring(0, lastSlash);
                        }
                        else
                        {
                            temp.Directories = "";
                        }
                        FTPSetting = temp;
                        
                    }
                    else
                    {
                        // The clone carries the subfolder path that SelectionChanged wrote into
                        // Directories, so this assignment enters that folder.
                        FTPSetting = temp;
                    }


                    if (DirChanged != null)
                    {
                        DirChanged(this, e);
                    }
                }
            }
        }

        private void gridViewFTPBrowser_SelectionChanging(object sender, SelectionChangingEventArgs e)
        {
            // A single "[..]" among the added items cancels the whole selection change, so the
            // parent entry never becomes selected.
            foreach (var item in e.AddedItems)
            {
                if ((item as FTPItem).ItemName == "[..]")
                {
                    e.Cancel = true;
                }
            }
        }

        private void gridViewFTPBrowser_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if ((this.gridViewFTPBrowser.SelectedItem is FTPItem))
            {
                var selectedItem = (FTPItem)this.gridViewFTPBrowser.SelectedItem;
                if (selectedItem.IsDirectory)
                {
                    // current directory + subfolder
                    if (selectedItem.ItemName != "[..]")
                    {
                        this.SelectedFolder = selectedItem.ItemName;
                        // Changes the live setting but not currentFolder, so other handlers reset
                        // their clones to currentFolder; for example, with currentFolder "/pub",
                        // selecting "img" gives "/pub/img".
                        this.ftpSetting.Directories = currentFolder + "/" + this.SelectedFolder;
                    }
                }
                else
                {
                    SelectedFile = selectedItem.ItemName;
                }
                // Raised for files and folders alike, with the grid as sender.
                if (SelectionChanged != null)
                {
                    SelectionChanged(sender, e);
                }
            }
        }

        private void radContextMenuFTPBrowser_ItemClick(object sender, RadRoutedEventArgs e)
        {
            Console.WriteLine(ftpItemBeneathMouse?.ItemName);
            RadMenuItem item = e.OriginalSource as RadMenuItem;
            // Acts only when the menu was opened over a row; the new-folder and permission entries
            // only log here.
            if (ftpItemBeneathMouse != null)
            {
                if (item == contexNewFolder)
                {
                    Console.WriteLine("NewFolder");
                    return;
                }
                if (item == contexRename)
                {
                    Console.WriteLine("Rename");
                    this.gridViewFTPBrowser.CurrentItem = ftpItemBeneathMouse;
                    this.gridViewFTPBrowser.SelectedItem = ftpItemBeneathMouse;
                    this.gridViewFTPBrowser.BeginEdit();
                    return;
                }
                if (item == contexDelete)
                {
                    Console.WriteLine("Delete");
                    // Deletes the grid's selected items, which need not include the row under the
                    // pointer.
                    DeleteFTPItem();
                    return;
                }

                if (item == contexPermission)
                {
                    Console.WriteLine("Persmission");
                    return;
                }
            }

        }

        private void gridViewFTPBrowser_MouseMove(object sender, MouseEventArgs e)
        {
            // Cleared first so that leaving every row leaves it null; if several rows report
            // IsMouseOver the last one wins, and the new-row placeholder ends the search with
            // null.
            ftpItemBeneathMouse = null;

            foreach (var g in gridViewFTPBrowser.ChildrenOfType<GridViewRow>().Where(r => r.IsMouseOver))
            {
                if (g is GridViewNewRow) return;
                var row = g as GridViewRow;

                ftpItemBeneathMouse = (FTPItem)row.Item;
            }
        }

        private void gridViewFTPBrowser_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            object value;
            // The old name comes from OldValues and the new one from the edited item; without the
            // "ItemName" key nothing is renamed.
            if (e.OldValues.TryGetValue("ItemName", out value))
            {
                String uVorher = value as String;

                FTPItem uNachher = e.NewData as FTPItem;
                if (uNachher != null)
                {
                    Console.WriteLine("e.NewData contains: " + uNachher.ToString());
                    renameFTPItem(uVorher, uNachher.ItemName);
                }
            }
            else
            {
                Console.WriteLine("Key = \"ItemName\" is not found.");
            }
        }

        private void renameFTPItem(string oldName, string newName)
        {
            // Skips the parent entry and unchanged names, so an edit that ends without a change
            // sends nothing to the server; the rename runs in currentFolder and the assignment
            // then reloads the list.
            if (oldName != "[..]" && oldName != newName)
            {
                FTPSetting temp = ftpSetting.Clone();
                temp.Directories = currentFolder;

                Logic.FTP logic = new Logic.FTP(temp);
                logic.renameFile(oldName, newName);
                FTPSetting = temp;
            }
        }

        private void DeleteFTPItem()
        {
            // Does nothing without a selection or when the user answers No.
            if (this.gridViewFTPBrowser.SelectedItems.Count > 0)
            {
                if (MessageBox.Show(FTPResources.FTPDelete,
                    FTPResources.FTPDeleteCaption,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    FTPSetting temp = ftpSetting.Clone();
                    temp.Directories = currentFolder;
                    Logic.FTP logic = new Logic.FTP(temp);
                    // A delete the server refuses is shown, and the loop goes on with the next item.
                    foreach (FTPItem item in this.gridViewFTPBrowser.SelectedItems)
                    {
                        try
                        {
                            if (item.IsDirectory)
                            {
                                Console.WriteLine("lösche Verzeichnis(se): " + item.ItemName);
                                logic.deleteDirectory(item.ItemName);
                            }
                            else
                            {
                                logic.deleteFile(item.ItemName);
                                Console.WriteLine("lösche File: " + item.ItemName);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show((item.IsDirectory ? FTPResources.FTP_ErrorDeleteFolder : FTPResources.FTP_ErrorDeleteFile) + " " + ex.Message + ": " + item.ItemName,
                                FTPResources.FTPUpload_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    // Reloads once after all deletes, including when some of them failed.
                    FTPSetting = temp;
                }
            }
        }
        private void NewDir()
        {
            FTPSetting temp = ftpSetting.Clone();
            temp.Directories = currentFolder;

            var defaultName = FTPResources.Button_NewFolder;
            // Reset so that numbering starts again from 1 for each new folder.
            zaehler = 0;
            defaultName = createNewFolderName(defaultName, "");

            Logic.FTP logic = new Logic.FTP(temp);
            // After the folder is created, the reload builds a new view model, and the search
            // below finds the folder only if that model's FTPItems already lists the name;
            // starting the edit lets the user rename it at once through RowEditEnded.
            logic.createDirectory(defaultName);
            FTPSetting = temp;

            // suche neues erstellte Verzeichnis

            // search in viewmodel ObservableCollection FTPItems;
            FTPItem found = viewModel.FTPItems.ToList().Find(e => e.ItemName == defaultName);
            if (found != null)
            {
                gridViewFTPBrowser.SelectedItem = found;
                gridViewFTPBrowser.CurrentItem = found;
                gridViewFTPBrowser.BeginEdit();
            }
        }

        /// <summary>
        /// Appends increasing numbers until no listed name matches exactly: if "NewFolder" and
        /// "NewFolder1" exist, the first call sets zaehler to 1, "NewFolder1" is taken, zaehler
        /// becomes 2, and "NewFolder2" is returned.
        /// </summary>
        private string createNewFolderName(string baseName, string appendix)
        {

            string dirName = baseName + appendix;
            if (viewModel.FTPItems.ToList().Find(e => e.ItemName == dirName) != null)
            {
                this.zaehler++;
                return createNewFolderName(baseName, zaehler.ToString());

            }
            else
            {
                return dirName;
            }

        }

        private void gridViewFTPBrowser_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            // Blocks editing of the parent entry, judged by the row under the pointer, not by the
            // current item.
            if (ftpItemBeneathMouse?.ItemName == "[..]")
            {
                e.Cancel = true;
            }
        }

        private void CommandBinding_CanExecuteDelete(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when the list holds more than one item and at least one item is
            // selected.
            if (viewModel.FTPItems.Count > 1 && this.gridViewFTPBrowser.SelectedItems.Count > 0)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        private void CommandBinding_CanExecuteNew(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CommandBinding_CanExecutePermission(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs exactly one selected item, because ExecutedPermission casts the single
            // SelectedItem.
            if (viewModel.FTPItems.Count > 1 && this.gridViewFTPBrowser.SelectedItems.Count == 1)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        private void CommandBinding_CanExecuteRename(object sender, CanExecuteRoutedEventArgs e)
        {
            // Depends on the row under the pointer, not on the selection.
            if (viewModel.FTPItems.Count > 1 && ftpItemBeneathMouse != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void gridViewFTPBrowser_Deleting(object sender, GridViewDeletingEventArgs e)
        {

            // Cancels the grid's own removal, so rows disappear only through the server delete and
            // the reload that follows.
            e.Cancel = true;
            DeleteFTPItem();
        }


        private void CommandBinding_ExecutedDelete(object sender, ExecutedRoutedEventArgs e)
        {

        }

        private void CommandBinding_ExecutedNew(object sender, ExecutedRoutedEventArgs e)
        {
            NewDir();
        }

        private void CommandBinding_ExecutedPermission(object sender, ExecutedRoutedEventArgs e)
        {
            FTPItem item = (FTPItem)gridViewFTPBrowser.SelectedItem;

            FTPSetting fTPCopy = ftpSetting.Clone();
            fTPCopy.Directories = currentFolder;
  
            // ShowDialog blocks until the dialog closes, and the listing is then reloaded from the
            // copy, whether or not anything was changed.
            PermissionsDialog f = new PermissionsDialog(item, fTPCopy);
            f.ShowDialog();

            FTPSetting = fTPCopy;
        }

        private void CommandBinding_ExecutedRename(object sender, ExecutedRoutedEventArgs e)
        {
            Console.WriteLine("Strg+R Umbenennen");
        }
    }
}
