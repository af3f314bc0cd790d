/*
 * Moves the rewrite entry list of RewriteData to and from XML: LoadItems clears the list and reads
 * each items/item node into a RewriteItem, and SaveItems writes one item element per entry under a
 * new items element.
 */
using System.Collections.Generic;
using System.Xml;

namespace HtAccessLogic.Model.Rewrite
{
    /// <summary>
    /// Rewrite entries are only stored and loaded here; Generate writes the rules and conditions.
    /// </summary>
    public partial class RewriteData : AHtAccessData
    {
        private List<RewriteItem> _items = new List<RewriteItem>();

        private void LoadItems(XmlDocument doc, XmlNode n)
        {
            _items.Clear();
            // When the document has no such nodes the list stays empty.
            XmlNodeList items = n.SelectNodes("items/item");
            foreach (XmlNode item in items)
            {
                RewriteItem h = new RewriteItem();
                h.Load(item);
                _items.Add(h);
            }
        }

        private void SaveItems(XmlDocument doc, XmlElement n)
        {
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
