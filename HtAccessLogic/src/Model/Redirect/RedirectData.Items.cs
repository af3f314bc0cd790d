/*
 * Holds the redirect entries of RedirectData and writes them as Redirect directives or to and from
 * XML. LoadItems clears the list before reading items/item nodes, and SaveItems writes one item
 * element per entry in list order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace HtAccessLogic.Model.Redirect
{
    public partial class RedirectData : AHtAccessData
    {
        private List<RedirectItem> _items = new List<RedirectItem>();

        /// <summary>
        /// Writes the items, one Redirect directive each, for Generate.
        /// </summary>
        private string GenerateItems()
        {
            if(!Enabled)
            {
                return "" ;
            }

            string s = Environment.NewLine + "# Redirect" + Environment.NewLine;
            string ret = "";
            foreach (RedirectItem item in _items)
            {
                // For example an entry of type 1 from /old to /new gives "Redirect 302 /old /new".
                ret += "Redirect " + item.GetRedirectString() + " " + item.SourceUrl + " " + item.TargetUrl + Environment.NewLine;
            }
            // The heading goes in only when some line was written, yet the closing newline is
            // added either way, so an enabled but empty list returns one newline.
            if (ret != "")
            {
                ret = s + ret;
            }

            ret += Environment.NewLine;
            return ret;
        }

        private void LoadItems(XmlDocument doc, XmlNode n)
        {
            _items.Clear();

            XmlNodeList items = n.SelectNodes("items/item");
            foreach (XmlNode item in items)
            {
                RedirectItem h = new RedirectItem();
                h.Load(item);
                _items.Add(h);
            }
        }

        private void SaveItems(XmlDocument doc, XmlElement n)
        {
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
            // The setter swaps in another list, which later generation and saving then use.
            set { _items = value; }
        }

    }
}
