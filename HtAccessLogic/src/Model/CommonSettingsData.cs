/*
 * Produces the common-settings section: an optional DirectoryIndex line and an optional Options
 * +Indexes line, under a header that is written only when at least one of them is present. Both
 * values are saved and loaded under their own element names.
 */
using System;
using System.Xml;

namespace HtAccessLogic.Model
{
    public class CommonSettingsData : AHtAccessData
    {

        public static String COMMON = "COMMON";   
                
        private bool _allowIndexes = false;

        private string _directoryIndex = "";

        public CommonSettingsData()
        {
            _dataType = COMMON;
        }

        public override string Generate()
        {
            if (!Enabled) return "";
            // Lines here end with Environment.NewLine, which is CRLF on Windows and LF elsewhere,
            // while the other sections write CRLF.
            string result = "# Common settings" + Environment.NewLine;

            string settings = "";
            if (_directoryIndex != "")
            {
                settings = settings + "DirectoryIndex " + _directoryIndex + Environment.NewLine;
            }

            if (_allowIndexes)
            {
                settings = settings + "Options +Indexes" + Environment.NewLine;
            }

            // For example, DirectoryIndex "index.php" with indexes off gives "# Common settings",
            // "DirectoryIndex index.php" and an empty line. With neither setting only the final
            // line break is returned.
            if (settings != "")
            {
                settings = result + settings;
            }
            return settings + Environment.NewLine;
        }

        public override void Load(XmlDocument doc, XmlNode n)
        {
            base.Load(doc, n);
            _directoryIndex = LoadSaveLogic.GetNode(n, "DirectoryIndex","");
            _allowIndexes = LoadSaveLogic.GetNode(n, "AllowIndexes", false);
        }

        public override void Save(XmlDocument doc, XmlElement n)
        {
            base.Save(doc, n);
            LoadSaveLogic.AddElement(doc,n,"DirectoryIndex",_directoryIndex);
            LoadSaveLogic.AddElement(doc, n, "AllowIndexes", _allowIndexes);
        }

        

        public string DirectoryIndex
        {
            get
            {
                return _directoryIndex;
            }
            set
            {
                _directoryIndex = value;
            }
        }

        public bool AllowIndexes
        {
            get
            {
                return _allowIndexes;
            }
            set
            {
                _allowIndexes = value;
            }
        }


    }
}
