/*
 * Builds the Basic authentication block of the htaccess text and, separately, the lines of the
 * matching .htpasswd file from a directory path, an area name and a user list. Both Generate and
 * GenerateHtPasswd return "" while the data is disabled. Load and Save call the base class first
 * and then handle the extra fields plus one users/user element per entry, so both sides must use
 * the same element names.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace HtAccessLogic.Model.UserManagement
{
    public class UserManagementData : AHtAccessData
    {
        /// <summary>
        /// Type key stored in _dataType by the constructor.
        /// </summary>
        public const string PASSWORD = "PASSWORD";

        private List<UserDataItem> _userDataItems = new List<UserDataItem>();
        public List<UserDataItem> UserDataItems
        {
            get
            {
                return _userDataItems;
            }
            set
            {
                _userDataItems = value;
            }
        }
        private string _absolutePath = "";

        public string AbsolutePath
        {
            get { return _absolutePath; }
            set { _absolutePath = value; }
        }

        private string _areaName = "";

        public string AreaName
        {
            get { return _areaName; }
            set { _areaName = value; }
        }

        /// <summary>
        /// Defaults to true and round-trips through Save and Load as the text of bool.ToString.
        /// </summary>
        private bool _isLinux = true;

        public bool IsLinux
        {
            get { return _isLinux; }
            set { _isLinux = value; }
        }

        public UserManagementData()
        {
            _dataType = PASSWORD;
        }

        public override string Generate()
        {
            if (!Enabled)
            {
                return "";
            }

            string abspath = _absolutePath;
            // A slash is added so the file name joins cleanly: /srv/site gives AuthUserFile
            // /srv/site/.htpasswd, and an empty path gives /.htpasswd.
            if (!abspath.EndsWith("/"))
            {
                abspath += "/";
            }

            string ret = "# Users" + Environment.NewLine;
            ret += "AuthUserFile " + abspath + ".htpasswd" + Environment.NewLine;
            ret += "AuthType Basic" + Environment.NewLine;
            ret += "AuthName \"" + _areaName + "\"" + Environment.NewLine;
            ret += "require valid-user" + Environment.NewLine;
            ret += Environment.NewLine;

            return ret;
        }

        public string GenerateHtPasswd()
        {
            if (!Enabled)
            {
                return "";
            }

            string ret = "";
            foreach (UserDataItem item in _userDataItems)
            {
                // One line per user in list order, each from PasswordEncryption.CreateUser and
                // ended by a newline; an empty list gives "".
                ret += PasswordEncryption.CreateUser(item.UserName, item.Password) + Environment.NewLine;
            }

            return ret;
        }

        public override void Load(XmlDocument doc, XmlNode n)
        {
            base.Load(doc, n);
            // Clears before reading so users from an earlier load are not kept alongside the new
            // ones.
            _userDataItems.Clear();
            AbsolutePath = LoadSaveLogic.GetNode(n, "AbsolutePath", "");
            AreaName = LoadSaveLogic.GetNode(n, "AreaName", "");
            // A missing element falls back to "True"; text Convert.ToBoolean cannot parse throws
            // FormatException.
            IsLinux = Convert.ToBoolean(LoadSaveLogic.GetNode(n, "IsLinux", true.ToString()));

            XmlNodeList users = n.SelectNodes("users/user");
            foreach (XmlNode user in users)
            {
                UserDataItem item = new UserDataItem();
                item.Load(doc, user);
                _userDataItems.Add(item);
            }
        }

        public override void Save(XmlDocument doc, XmlElement n)
        {
            base.Save(doc, n);
            LoadSaveLogic.AddElement(doc, n, "AbsolutePath", AbsolutePath);
            LoadSaveLogic.AddElement(doc, n, "AreaName", AreaName);
            LoadSaveLogic.AddElement(doc, n, "IsLinux", IsLinux.ToString());

            XmlElement xmlUsers = doc.CreateElement("users");
            n.AppendChild(xmlUsers);

            foreach (UserDataItem item in _userDataItems)
            {
                XmlElement xmlItem = doc.CreateElement("user");
                item.Save(doc, xmlItem);
                xmlUsers.AppendChild(xmlItem);
            }
        }
    }
}
