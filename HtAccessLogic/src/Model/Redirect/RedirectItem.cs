/*
 * Holds one redirect with source, target and a type code whose value 1 is written as 302 and every
 * other value as 301. It can copy itself, overwrite itself from another item, and move to and from
 * XML elements and CSV rows, with the type as an integer in XML and as "301" or "302" text in CSV.
 */
using System;
using System.Xml;

namespace HtAccessLogic.Model.Redirect
{
    public class RedirectItem
    {
        private string _sourceUrl = "";
        private string _targetUrl = "";
        private int _redirectType = 0;

        public RedirectItem()
        {
        }

        public RedirectItem(string sourceUrl, string targetUrl, int redirectType)
        {
            _sourceUrl = sourceUrl;
            _targetUrl = targetUrl;
            _redirectType = redirectType;
        }

        public RedirectItem CopyObject()
        {
            RedirectItem ret = new RedirectItem();

            ret.RedirectType = RedirectType;
            ret.SourceUrl = SourceUrl;
            ret.TargetUrl = TargetUrl;

            return ret;
        }

        /// <summary>
        /// Copies the fields into this object rather than replacing it, so anything holding a
        /// reference sees the new values.
        /// </summary>
        public void SetData(RedirectItem item)
        {
            RedirectType = item.RedirectType;
            SourceUrl = item.SourceUrl;
            TargetUrl = item.TargetUrl;
        }

        public string GetRedirectString()
        {
            // Unknown codes such as 2 or -1 are written as 301.
            switch(_redirectType)
            {
                case 0:
                    return "301";
                case 1:
                    return "302";
                default:
                    return "301";
            }
        }

        internal void Save(XmlDocument doc, XmlElement xmlItem)
        {
            LoadSaveLogic.AddElement(doc, xmlItem, "SourceUrl", SourceUrl);
            LoadSaveLogic.AddElement(doc, xmlItem, "TargetUrl", TargetUrl);
            LoadSaveLogic.AddElement(doc, xmlItem, "RedirectType", RedirectType);
        }

        internal void Load(XmlNode node)
        {
            SourceUrl = LoadSaveLogic.GetNode(node, "SourceUrl", "");
            TargetUrl = LoadSaveLogic.GetNode(node, "TargetUrl", "");
            // Text that is not a number makes Convert.ToInt32 throw FormatException, which ends
            // the load.
            RedirectType = Convert.ToInt32(LoadSaveLogic.GetNode(node, "RedirectType", "0"));
        }


        public void SetRedirectString(string s)
        {
            // Anything other than "302", including null, leaves the type at 0.
            _redirectType = 0;
            if (s == "301")
            {
                _redirectType = 0;
            }

            if (s == "302")
            {
                _redirectType = 1;
            }
        }

        public string[] ToCSVArray()
        {
            return new string[] { _sourceUrl, _targetUrl, GetRedirectString() };
        }

        public void FromCSVArray(string[] fromData)
        {
            // At least two columns are needed; without a third column the current type stays as it
            // was.
            if (fromData.Length >= 2)
            {
                _sourceUrl = fromData[0];
                _targetUrl = fromData[1];
                
                if (fromData.Length >= 3)
                {
                    SetRedirectString(fromData[2]);
                }
            }
            else
            {
                // The message gives the column count found, for example 1 for a row with a single
                // field.
                throw new FormatException("Wrong CSV format data: " + fromData.Length);
            }
        }

        public string SourceUrl
        {
            get { return _sourceUrl; }
            set { _sourceUrl = value; }
        }

        public string TargetUrl
        {
            get { return _targetUrl; }
            set { _targetUrl = value; }
        }

        public int RedirectType
        {
            get { return _redirectType; }
            set { _redirectType = value; }
        }
    }
}
