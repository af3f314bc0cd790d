using System;
using System.Collections.Generic;
using System.Xml;

namespace HtAccessLogic.Model.Redirect
{
    /// <summary>
    /// A list of URL redirects written as one Redirect directive per item.
    /// </summary>
    public class RedirectData : AHtAccessData
    {
        public static string REDIRECT = "REDIRECT";
        private List<RedirectItem> _items = new List<RedirectItem>();

        public RedirectData()
        {
            _dataType = REDIRECT;
        }

        public override string Generate()
        {
            if(!Enabled)
            {
                return "" ;
            }

            // The "# Redirect" header goes in only when at least one item exists; a trailing blank
            // line is always added, so an enabled but empty list yields just a newline.
            string s = Environment.NewLine + "# Redirect" + Environment.NewLine;
            string ret = "";
            foreach (RedirectItem item in _items)
            {
                ret += "Redirect " + item.GetRedirectString() + " " + item.SourceUrl + " " + item.TargetUrl + Environment.NewLine;
            }
            if (ret != "")
            {
                ret = s + ret;
            }

            ret += Environment.NewLine;
            return ret;
        }

        public override void Load(XmlDocument doc, XmlNode n)
        {
            base.Load(doc, n);
            // Cleared first so a load replaces the current items.
            _items.Clear();

            XmlNodeList items = n.SelectNodes("items/item");
            foreach (XmlNode item in items)
            {
                RedirectItem h = new RedirectItem();
                h.Load(item);
                _items.Add(h);
            }
        }

        public override void Save(XmlDocument doc, XmlElement n)
        {
            base.Save(doc, n);

            XmlElement xmlItems = doc.CreateElement("items");
            n.AppendChild(xmlItems);

            foreach (RedirectItem item in _items)
            {
                XmlElement xmlItem = doc.CreateElement("item");

                item.Save(doc, xmlItem);

                xmlItems.AppendChild(xmlItem);
            }
        }

        public List<RedirectItem> Items
        {
            get { return _items; }
            set { _items = value; }
        }

    }
}
