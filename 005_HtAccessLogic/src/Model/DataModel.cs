using HtAccessLogic.Model.Redirect;
using System.Collections.Generic;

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
                ProjectLogic.INSTANCE.MakeDirty();
            }
        }

        internal void Init() {
        }
    }
}
