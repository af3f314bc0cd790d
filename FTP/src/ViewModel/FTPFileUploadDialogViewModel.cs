/*
 * Backs a dialog that picks a saved FTP profile and hands the connect, upload and accounts actions
 * to a view-supplied IFTPFileUploadDialog. The constructor loads profiles through ManageProfiles,
 * copies them into an observable collection and selects one. The can-execute checks read the
 * collection and the service's LocalFile and FileName, so FTPFileUploadService must be assigned
 * before the commands are queried. After the accounts dialog closes, profiles are reloaded and the
 * selection moves to a newly added profile or stays on the one with the same UniqueID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using FTP.Logic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace FTP.ViewModel
{
    class FTPFileUploadDialogViewModel : ViewModelBase, INotifyPropertyChanged
    {
        public RelayCommand OpenFTPAccountsCommand { get; private set; }
        public RelayCommand ConnectCommand { get; private set; }
        public RelayCommand UploadCommand { get; private set; }

        /// <summary>
        /// The view implements this contract: it holds the local path and target name and performs
        /// the dialog, connection and upload actions.
        /// </summary>
        public interface IFTPFileUploadDialog
        {
            string LocalFile { get; set; }
            string FileName { get; set; }
            void ShowFTPAccountsDialog();
            void ConnectFTPServer();
            void DoUpload();
        }

        public IFTPFileUploadDialog FTPFileUploadService { get; set; }
        public ObservableCollection<FTPSetting> FTPProfilesCollection { get; set; }
        /// <summary>
        /// This plain auto-property raises no change event itself, so each assignment below is
        /// followed by an explicit NotifyPropertyChanged call.
        /// </summary>
        public FTPSetting SelectedFTPSettingItem { get; set; }

        public ManageProfiles FTPProfiles { get; set; }

        public FTPFileUploadDialogViewModel()
        {
            OpenFTPAccountsCommand = new RelayCommand(ExecuteOpenFTPAccountsCommand, CanExecuteOpenFTPAccountsCommand);
            ConnectCommand = new RelayCommand(ExecuteConnectCommand, CanExecuteConnectCommand);
            UploadCommand = new RelayCommand(ExecuteUploadCommand, CanExecuteUploadCommand);
            FTPProfiles = new ManageProfiles();
            FTPProfiles.LoadProfiles();
            FTPProfilesCollection = new ObservableCollection<FTPSetting>();
            // On this first call the old and reloaded lists hold the same IDs, so no new item is
            // found and the null selection falls through to SelectFirstItem.
            GetFTPProfiles();
            SelectFirstItem();
        }

        private void SelectFirstItem()
        {
            if (FTPProfilesCollection.Count > 0)
            {
                SelectedFTPSettingItem = FTPProfilesCollection[0];
                NotifyPropertyChanged(nameof(SelectedFTPSettingItem));
            }
        }

        private void SelectItem(FTPSetting fTPSetting)
        {
            if (fTPSetting != null)
            {
                SelectedFTPSettingItem = fTPSetting;
                NotifyPropertyChanged(nameof(SelectedFTPSettingItem));
            }
        }

        public void SelectItem(string uniqueFTPId)
        {
            if (!String.IsNullOrEmpty(uniqueFTPId))
            {
                // The lookup searches the freshly loaded ManageProfiles list, whose instances were
                // just copied into FTPProfilesCollection, so the selection matches an item the
                // list control shows.
                FTPSetting result = FTPProfiles.FTPProfiles.Find(e => e.UniqueID == uniqueFTPId);
                SelectedFTPSettingItem = result;
                NotifyPropertyChanged(nameof(SelectedFTPSettingItem));
            }
        }

        /// <summary>
        /// This declaration hides ViewModelBase's event, and NotifyPropertyChanged raises only this
        /// one.
        /// </summary>
        public new virtual event PropertyChangedEventHandler PropertyChanged;

        public virtual void NotifyPropertyChanged(params string[] propertyNames)
        {
            if (PropertyChanged != null)
            {
                // Raises one event per supplied name; with no subscribers nothing is raised.
                foreach (var item in propertyNames)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(item));
                }
            }
        }

        private Boolean CanExecuteUploadCommand()
        {
            // File.Exists returns false for a null or missing path, and a name that is only
            // whitespace also disables upload.
            if (FTPProfilesCollection.Count > 0 && File.Exists(FTPFileUploadService.LocalFile) && !String.IsNullOrWhiteSpace(FTPFileUploadService.FileName))
            {
                return true;
            }
            return false;
        }

        private void ExecuteUploadCommand()
        {
            // The same conditions are checked again because the file or name may change between
            // the CanExecute query and execution.
            if (FTPProfilesCollection.Count > 0 && File.Exists(FTPFileUploadService.LocalFile) && !string.IsNullOrWhiteSpace(FTPFileUploadService.FileName))
            {
                FTPFileUploadService.DoUpload();
            }
        }

        private Boolean CanExecuteConnectCommand()
        {
            if (FTPProfilesCollection.Count > 0)
            {
                return true;
            }
            return false;
        }

        private void ExecuteConnectCommand()
        {
            FTPFileUploadService.ConnectFTPServer();
        }

        private Boolean CanExecuteOpenFTPAccountsCommand()
        {
            return true;
        }

        private void ExecuteOpenFTPAccountsCommand()
        {
            FTPFileUploadService.ShowFTPAccountsDialog();
            //Refresh the Items in FTPProfilesCollection (normally there shouldn't be removed profiles, but Add)
            GetFTPProfiles();
            // Forces the UI to re-query both commands, for example enabling Connect once the first
            // profile has been added in the accounts dialog.
            ConnectCommand.RaiseCanExecuteChanged();
            UploadCommand.RaiseCanExecuteChanged();
        }

        public void GetFTPProfiles()
        {
            //Get new Profiles;
            ManageProfiles oldFTPProfiles = FTPProfiles;
            FTPProfiles = new ManageProfiles();
            FTPProfiles.LoadProfiles();
            //Select new FTPSettings if any new one added;
            FTPSetting newItem = GetFirstNewItem(oldFTPProfiles.FTPProfiles, FTPProfiles.FTPProfiles);
            // Clearing and refilling keeps the same collection instance, so existing bindings keep
            // working.
            FTPProfilesCollection.Clear();
            foreach (FTPSetting item in FTPProfiles.FTPProfiles)
            {
                FTPProfilesCollection.Add(item);
            }
            if (newItem != null)
            {
                //A New Item was added
                SelectItem(newItem);
            }
            else
            {
                if (SelectedFTPSettingItem != null)
                {
                    // The reloaded profile with the same UniqueID replaces the old instance; a
                    // deleted profile clears the selection.
                    SelectItem(SelectedFTPSettingItem.UniqueID);
                }
                else
                {
                    SelectFirstItem();
                }
            }
        }

        /// <summary>
        /// Returns the first profile in newList whose UniqueID is absent from oldList, or null.
        /// Example: old {A, B}, new {A, B, C} gives C; old {A, B}, new {A} gives null.
        /// </summary>
        private FTPSetting GetFirstNewItem(List<FTPSetting> oldList, List<FTPSetting> newList)
        {
            foreach (FTPSetting setItm in newList)
            {
                if (!oldList.Exists(e => e.UniqueID == setItm.UniqueID))
                {
                    return setItm;
                }
            }
            return null;
        }

        /// <summary>
        /// Renames by copying and then deleting, so the original is kept if the copy throws.
        /// An existing target is replaced. Example: C:\t\a.txt with FileName "b.txt" becomes
        /// C:\t\b.txt.
        /// </summary>
        private void DoUpload()
        {
            string directory = Path.GetDirectoryName(FTPFileUploadService.LocalFile);

            if (File.Exists(FTPFileUploadService.LocalFile))
            {
                // FileName is joined to the source's directory, so the file stays in the same
                // folder under the new name.
                string newFileName = Path.Combine(directory, FTPFileUploadService.FileName);

                // When the name is unchanged the paths are equal and nothing is copied or deleted.
                if (newFileName != FTPFileUploadService.LocalFile)
                {
                    File.Copy(FTPFileUploadService.LocalFile, newFileName, true);
                    File.Delete(FTPFileUploadService.LocalFile);
                    // Updating the service's path lets later upload checks find the renamed file.
                    FTPFileUploadService.LocalFile = newFileName;
                }
            }
        }
    }
}
