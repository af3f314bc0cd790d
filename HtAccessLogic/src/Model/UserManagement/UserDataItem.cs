/*
 * Holds one user name, password and comment and moves them to and from XML elements and CSV rows;
 * CopyObject makes a separate instance and SetData overwrites this one in place. The password is
 * kept as given, and UserManagementData passes it to PasswordEncryption when it builds the
 * htpasswd lines.
 */
using System;
using System.Xml;

namespace HtAccessLogic.Model.UserManagement
{
    public class UserDataItem
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Comment { get; set; }

        public UserDataItem()
        {
            UserName = "";
            Password = "";
            Comment = "";
        }

        public UserDataItem(string username, string password, string comment)
        {
            UserName = username;
            Password = password;
            Comment = comment;
        }

        public UserDataItem CopyObject()
        {
            UserDataItem ret = new UserDataItem();
            ret.Comment = Comment;
            ret.Password = Password;
            ret.UserName = UserName;

            return ret;
        }

        public void SetData(UserDataItem item)
        {
            Comment = item.Comment;
            Password = item.Password;
            UserName = item.UserName;
        }

        public string[] ToCSVArray()
        {
            // Column order user, password, comment is the order FromCSVArray expects.
            return new string[] { UserName, Password, Comment };
        }

        public void FromCSVArray(string[] fromData)
        {
            // Fewer than two columns throws FormatException; with exactly two the existing Comment
            // is kept.
            if (fromData.Length >= 2)
            {
                UserName = fromData[0];
                Password = fromData[1];

                if (fromData.Length >= 3)
                {
                    Comment = fromData[2];
                }
            }
            else
            {
                throw new FormatException("Wrong CSV format data: " + fromData.Length);
            }
        }

        public void Save(XmlDocument doc, XmlElement n)
        {
            LoadSaveLogic.AddElement(doc, n, "UserName", UserName);
            LoadSaveLogic.AddElement(doc, n, "Password", Password);
            LoadSaveLogic.AddElement(doc, n, "Comment", Comment);
        }

        public void Load(XmlDocument doc, XmlNode n)
        {
            // Missing elements load as empty strings, the same values the parameterless
            // constructor sets.
            UserName = LoadSaveLogic.GetNode(n, "UserName", "");
            Password = LoadSaveLogic.GetNode(n, "Password", "");
            Comment = LoadSaveLogic.GetNode(n, "Comment", "");
        }
    }
}
