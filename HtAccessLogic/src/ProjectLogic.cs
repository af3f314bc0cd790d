/*
 * Central project controller, reached through the INSTANCE singleton, which is created on first
 * access. It owns the DataModel, the current file name and the dirty and saved flags, and notifies
 * registered listeners of changes. Load, Save, New and the export methods drive LoadSaveLogic and
 * the sections' Generate methods. While _suspendNotification is set, Update sends nothing, so bulk
 * changes during loading and resetting fire no events and the callers notify once afterwards. The
 * model classes reach back here through INSTANCE to mark the project dirty and to find sections by
 * DataType.
 */
using HtAccessLogic.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace HtAccessLogic
{
    public class ProjectLogic
    {

        private static ProjectLogic _instance;
        
        public enum NotificationType { DIRTY, DATACHANGE, FIELD_UPDATE, TEMPLATE }

        /// <summary>
        /// While true, Update returns without calling any listener.
        /// </summary>
        protected bool _suspendNotification;

        public static ProjectLogic INSTANCE
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ProjectLogic();
                    // The first access also stamps the model with the application name.
                    _instance.Model.ProgName = Consts.APPNAME;                    
                }
                return _instance;
            }
        }

        private bool _dirty = false;
        private bool _saved = false;
        
       
        /// <summary>
        /// A set, so a listener added twice is still called once per update.
        /// </summary>
        private HashSet<IModelListener> _listeners = new HashSet<IModelListener>();
        private string _fileName = "";
        private DataModel _model = new DataModel();
        
        private ProjectLogic() { }

        /// <summary>
        /// The flags are set directly rather than through Dirty, so one DIRTY notification goes out
        /// at the end, after the file joins the recent list. An exception while writing skips both
        /// the recent-list entry and that notification.
        /// </summary>
        public void Save()
        {
            _suspendNotification = true;
            try
            {
                LoadSaveLogic.Save(_fileName, _model);
                _dirty = false;
                _saved = true;
            }
            finally
            {
                // A failed save leaves notifications on, so later changes still mark the project.
                _suspendNotification = false;
            }
            DALogic.RecentlyUsedFiles.GetInstance().AddProject(_fileName);
            Update(NotificationType.DIRTY, null);
        }

        /// <summary>
        /// The target name changes before the save runs, so it stays even if writing fails.
        /// </summary>
        public void SaveAs(string fileName)
        {
            _fileName = fileName;
            Save();
        }

        public void Load(string fileName)
        {
            // New resets every section first, so sections missing from the file end up disabled
            // instead of keeping the previous project's values.
            New();
            _suspendNotification = true;
            try
            {
                LoadSaveLogic.Load(fileName, _model);
                _saved = true;
                _dirty = false;
                // The file name and flags change only after a successful load; on failure the
                // fresh project from New remains.
                _fileName = fileName;
            }
            finally
            {
                _suspendNotification = false;
            }
            Update(NotificationType.DATACHANGE, null);
            Update(NotificationType.FIELD_UPDATE, null);            
        }

        public string ExportToTemp()
        {
            // A fixed folder under the system temp path, emptied by deleting it and creating it
            // again.
            string dir = Path.Combine(Path.GetTempPath(), "export_htaccess");
            try
            {
                if (Directory.Exists(dir))
                {
                    DALogic.FileLogic.FileSystem.DeleteDirectory(dir);                                        
                }                
            } catch
            {
                // Returns null when the old folder cannot be removed.
                return null;
            }
            Directory.CreateDirectory(dir);
            // A temp export neither opens the folder nor changes LastExportFolder.
            ExportToFiles(dir,true);
            return dir;
        }

        public string GetShownFileName()
        {
            // An unsaved project shows the generated new-file name as it is; a saved one shows
            // only the file-name part of its full path.
            if (!_saved) return _fileName;
            return Path.GetFileName(_fileName);
        }

        public void New()
        {
            _suspendNotification = true;
            // The model is reset before defaults load, so default values overwrite the fresh ones;
            // LoadDefault's own notification is swallowed by the suspend flag.
            _model.Init();
            LoadDefault();
            Dirty = false;
            Saved = false;
            // With notifications suspended, setting Dirty here sends nothing.
            FileName = LogicResources.NewFileName + Consts.DEFAULT_EXT;
            foreach (var item in this.Model.Functions)
            {
                // Default files may set values, but every section starts switched off.
                item.Enabled = false;
            }
            _suspendNotification = false;
            this.Update(NotificationType.DATACHANGE, null);
            this.Update(NotificationType.FIELD_UPDATE, null);
        }

        private void LoadDefault()
        {
            // For example, Lang "de" looks for res/default_de.htaccess beside the application;
            // with no such file the fresh values stay.
            string defFile = Path.Combine(DALogic.GlobalFunctions.GetApplicationPath(), "res",
                "default_" + AppSettings.Lang + ".htaccess");

            if (File.Exists(defFile))
            {
                LoadSaveLogic.Load(defFile, _model);
                Update(NotificationType.DATACHANGE, null);
            }
        }

        public void Update(NotificationType type, object obj)
        {
            if (_suspendNotification) return;

            foreach (var item in _listeners)
            {                
                    item.Update(type, obj);                
            }
        }

        public bool Dirty
        {
            get
            {
                return _dirty;
            }
            set
            {
                var old = _dirty;
                _dirty = value;
                // Notifies only on a real change, so repeated MakeDirty calls send a single DIRTY
                // event.
                if (old != value) { this.Update(NotificationType.DIRTY,null); }                
            }
        }

        public void MakeDirty()
        {
            this.Dirty = true;
        }

        public bool Saved
        {
            get { return _saved; }
            set { _saved = value; }
        }


        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public DataModel Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public HashSet<IModelListener> Listeners
        {
            get { return _listeners; }
            set { _listeners = value; }
        }

        /// <summary>
        /// Linear search by DataType that returns the first match, or null when none matches;
        /// LoadSaveLogic.Load routes saved elements through it.
        /// </summary>
        public AHtAccessData GetFunction(string dataType)
        {
            foreach (var item in Model.Functions)
            {
                if (item.DataType == dataType)
                {
                    return item;
                }
            }
            return null;
        }

        public string GenerateHtAccess()
        {
            string result = "";
            foreach (var item in Model.Functions)
            {
                // Disabled sections return empty text and add nothing.
                result += item.Generate();
            }
            return result;
        }

        public string GenerateHtpasswd()
        {
            // Looks up the user-management section by its PASSWORD type.
            HtAccessLogic.Model.UserManagement.UserManagementData data = GetFunction(HtAccessLogic.Model.UserManagement.UserManagementData.PASSWORD) as HtAccessLogic.Model.UserManagement.UserManagementData;            
            return data.GenerateHtPasswd();
        }

        public void ExportToFiles(string path, bool tempExport)
        {
            if (!Directory.Exists(path))
            {
                // The folder must already exist; unlike ExportToTemp this method does not create
                // it.
                throw new Exception("Directory does not exist.");
            }

            string htaccess = GenerateHtAccess();
            string htpasswd = GenerateHtpasswd();

            string fileAccess = Path.Combine(path, Consts.HTACCESS_FILE);
            string filePasswd = Path.Combine(path, Consts.HTPASSWD_FILE);


            DALogic.FileLogic.TextFiles.SaveTextFile(fileAccess, htaccess);
            // A .htpasswd file is written only when the generated password text is not empty.
            if (htpasswd != "")
            {
                DALogic.FileLogic.TextFiles.SaveTextFile(filePasswd, htpasswd);
            }

            if (!tempExport)
            {
                // Mono's shell execute never hands a folder on to xdg-open, so it is called directly there.
                if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", "\"" + path + "\"");
                else Process.Start(path);
                // Set after opening the folder and through the property, so the project is marked
                // dirty.
                _model.LastExportFolder = path;
            }
        }
    }


}
