/*
 * Holds one project: the fixed list of section objects plus the FTP profile ID, the last export
 * folder and the program name. The constructor fixes which sections exist and in what order, and
 * that order is the order they are generated and saved in. Init resets the sections in place by
 * copying the saved state of fresh objects into them.
 */
using HtAccessLogic.Model.Redirect;
using System.Collections.Generic;
using System.Xml;

namespace HtAccessLogic.Model
{
    public class DataModel
    {
        public string FtpProfileID
        {
            get { return _ftpProfileID; }
            set { _ftpProfileID = value; }
        }

        private string _progName = "";

        private List<AHtAccessData> _functions = new List<AHtAccessData>();

        private string _ftpProfileID = "";
        private string _lastExportFolder = "";

        public DataModel() {

            // GenerateHtAccess concatenates the sections in this order, so moving a line here
            // moves that section in the output file.
            _functions.Add(new CommonSettingsData());
            _functions.Add(new HtAccessLogic.Model.UserManagement.UserManagementData());
            _functions.Add(new ErrorPagesData());
            _functions.Add(new HtAccessLogic.Model.Redirect.RedirectData());
            _functions.Add(new HtAccessLogic.Model.Rewrite.RewriteData());
            _functions.Add(new CustomData());
            _functions.Add(new CompressData());
            _functions.Add(new Model.Cache.CacheData());

            this.FtpProfileID = "";
        }

        public string ProgName
        {
            get => _progName;
            set => _progName = value;
        }

        public List<AHtAccessData> Functions
        {
            get => _functions;
            set => _functions = value;
        }

        public string LastExportFolder
        {
            get => _lastExportFolder;
            set {
                _lastExportFolder = value;
                // Setting the folder marks the project dirty; Init writes the field directly to
                // avoid that.
                ProjectLogic.INSTANCE.MakeDirty();
            }
        }

        /// <summary>
        /// Gives every function the values of a new one, in place, so that the panels keep their
        /// objects, and clears the FTP profile and the export folder.
        /// </summary>
        internal void Init() {
            var doc = new XmlDocument();
            // Objects are paired by index, which relies on a new model holding the same types in
            // the same order as this one.
            List<AHtAccessData> fresh = new DataModel().Functions;
            for (int i = 0; i < _functions.Count; i++)
            {
                XmlElement node = doc.CreateElement("function");
                fresh[i].Save(doc, node);
                // Load overwrites every value; RewriteData clears its rule and condition lists
                // before reading, so they end up empty.
                _functions[i].Load(doc, node);
            }
            _ftpProfileID = "";
            _lastExportFolder = "";
        }
    }
}
