using System.Collections.Generic;
using System.Xml;

namespace HtAccessLogic.Model.Rewrite
{
    /// <summary>
    /// Rewrite entries are only stored and loaded here; Generate always returns an empty string.
    /// </summary>
    public class RewriteData : AHtAccessData
    {
        public const string REWRITE = "REWRITE";

        private List<RewriteItem> _items = new List<RewriteItem>();
        
        public RewriteData()
        {
            _dataType = REWRITE;
        }

        public override string Generate()
        {
            return "";
        }

        public override void Load(XmlDocument doc, XmlNode n)
        {
            base.Load(doc, n);
            // Nothing clears _items before adding, so each Load appends to what the object already
            // holds.
            XmlNodeList items = n.SelectNodes("items/item");
            foreach (XmlNode item in items)
            {
                RewriteItem h = new RewriteItem();
                h.Load(item);
                _items.Add(h);
            }
        }

        public override void Save(XmlDocument doc, XmlElement n)
        {
            base.Save(doc, n);

            XmlElement xmlItems = doc.CreateElement("items");
            n.AppendChild(xmlItems);

            foreach (RewriteItem item in _items)
            {
                XmlElement xmlItem = doc.CreateElement("item");

                item.Save(doc, xmlItem);

                xmlItems.AppendChild(xmlItem);
            }
        }
    }
}
