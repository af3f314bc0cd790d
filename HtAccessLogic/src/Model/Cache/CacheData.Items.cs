/*
 * Keeps the cache expiry entries of CacheData, renders them as a mod_expires block and moves them
 * to and from XML. The constructor seeds the list through CreateDefaultValues, LoadItems replaces
 * it from a saved document and SaveItems writes it back, so this one list is the state they all
 * share. GenerateItems walks every value of CacheItem.Groups and lets GenerateGroupWise pick out
 * the matching entries, so the output is ordered by group first and by list position within a
 * group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace HtAccessLogic.Model.Cache
{
    public partial class CacheData : AHtAccessData
    {
        private DataTable cachingTable;
        /// <summary>
        /// The property returns this same list instance, so entries a caller adds or edits through
        /// ListCacheItems are what the next generation and save see.
        /// </summary>
        private List<CacheItem> listCacheItems;
        public List<CacheItem> ListCacheItems { get { return listCacheItems; } }

        public CacheData() : base()
        {
            _dataType = CACHE;
            cachingTable = new DataTable("CachingTable");
            // Initial capacity 24 equals the number of entries CreateDefaultValues adds, so
            // seeding the list needs no regrowth.
            listCacheItems = new List<CacheItem>(24);
            // A new instance starts filled with defaults, not empty; LoadItems clears them when a
            // saved document is read.
            CreateDefaultValues();
        }

        /// <summary>
        /// Writes the Expires rules of the cache items, for Generate.
        /// </summary>
        private string GenerateItems()
        {
            // When disabled nothing is written, not even the IfModule wrapper or the marker
            // comments.
            if (!this.Enabled)
                return "";
            string cacheCode = "# BEGINN EXPIRE CACHE\r\n";
            cacheCode += "<IfModule mod_expires.c>\r\n";
            cacheCode += "ExpiresActive on\r\n";
            // Enum.GetValues returns the members in ascending value order, here defaults through
            // others, and each one gets a heading even when no entry belongs to it.
            foreach (CacheItem.Groups group in Enum.GetValues(typeof(CacheItem.Groups)))
                cacheCode += GenerateGroupWise(group);
            cacheCode += "</IfModule>\r\n";
            cacheCode += "# END EXPIRE CACHE\r\n";
            return cacheCode;
        }

        /// <summary>
        /// Returns a comment heading for one group, one Expires line per matching entry in list
        /// order, and a closing blank line.
        /// </summary>
        private string GenerateGroupWise(CacheItem.Groups grp)
        {
            string cacheString = "# " + CacheItem.GetStringOfGroup(grp) + "\r\n";
            foreach (CacheItem it in listCacheItems)
            {
                if (it.Group == grp)
                {
                    // The unit word depends on the count: Time 1 with month gives "month", while
                    // Time 0 or 2 gives "months", both lower-cased for the directive.
                    string itemTimeIntervall = CacheItem.GetStringOfTimeIntervall(it.TimeIntervall, it.Time).ToLower();
                    string itemMode = CacheItem.GetStringOfMode(it.Mode).ToLower();
                    // An entry named default in any letter case becomes the catch-all
                    // ExpiresDefault line and its FileText is not used; every other entry is
                    // written as ExpiresByType with FileText as the MIME type, so the seeded CSS
                    // entry yields ExpiresByType text/css "access plus 1 year".
                    if (String.Equals(it.Name, "default", StringComparison.OrdinalIgnoreCase))
                        cacheString = cacheString + "ExpiresDefault  \"" + itemMode + " plus " + it.Time + " " + itemTimeIntervall + "\"\r\n";
                    else
                        cacheString = cacheString + "ExpiresByType " + it.FileText + " \"" + itemMode + " plus " + it.Time + " " + itemTimeIntervall + "\"\r\n";
                }
            }
            return cacheString + "\r\n";
        }

        private void LoadItems(XmlDocument doc, XmlNode n)
        {
            listCacheItems.Clear();
            // The path is relative to n, so n must be the element SaveItems wrote into; when no
            // such nodes exist the list ends up empty and the seeded defaults are gone.
            XmlNodeList items = n.SelectNodes("cacheItems/cacheItem");
            foreach (XmlNode item in items)
            {
                CacheItem c = new CacheItem();
                c.Load(doc, item);
                listCacheItems.Add(c);
            }
        }

        /// <summary>
        /// Writes a cacheItems element holding one cacheItem per entry in list order, the exact
        /// shape LoadItems reads back.
        /// </summary>
        private void SaveItems(XmlDocument doc, XmlElement n)
        {
            XmlElement xmlCacheItems = doc.CreateElement("cacheItems");
            n.AppendChild(xmlCacheItems);

            foreach (CacheItem item in listCacheItems)
            {
                XmlElement xmlCacheItem = doc.CreateElement("cacheItem");

                item.Save(doc, xmlCacheItem);

                xmlCacheItems.AppendChild(xmlCacheItem);
            }
        }

        // Die Standartwerte für das Caching
        public void CreateDefaultValues()
        {
            // Clearing first makes this a reset: calling it again replaces the list instead of
            // appending a second copy of every default.
            listCacheItems.Clear();

            listCacheItems.Add(new CacheItem("Default", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "", CacheItem.Groups.defaults));
            listCacheItems.Add(new CacheItem("CSS", 1, CacheItem.Intervall.year, CacheItem.Modus.access, "text/css", CacheItem.Groups.htmlcssscripts));
            listCacheItems.Add(new CacheItem("HMTL", 1, CacheItem.Intervall.days, CacheItem.Modus.access, "text/html", CacheItem.Groups.htmlcssscripts));
            listCacheItems.Add(new CacheItem("Javascript", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "text/javascript", CacheItem.Groups.htmlcssscripts));

            listCacheItems.Add(new CacheItem("Gif", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "image/gif", CacheItem.Groups.images));
            listCacheItems.Add(new CacheItem("Png", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "image/png", CacheItem.Groups.images));
            listCacheItems.Add(new CacheItem("Jpg", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "image/jpg", CacheItem.Groups.images));
            listCacheItems.Add(new CacheItem("JPEG", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "image/jpeg", CacheItem.Groups.images));

            listCacheItems.Add(new CacheItem("Audio Ogg", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "audio/ogg", CacheItem.Groups.media));
            listCacheItems.Add(new CacheItem("Video MP4", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "video/mp4", CacheItem.Groups.media));
            listCacheItems.Add(new CacheItem("Video Ogg", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "video/ogg", CacheItem.Groups.media));
            listCacheItems.Add(new CacheItem("Video Webm", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "video/webm", CacheItem.Groups.media));
            listCacheItems.Add(new CacheItem("Flash/X-Shockwave", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "text/css", CacheItem.Groups.media));

            listCacheItems.Add(new CacheItem("X-HTML/XML", 1, CacheItem.Intervall.days, CacheItem.Modus.access, "application/xhtml+xml", CacheItem.Groups.xcomponent));
            listCacheItems.Add(new CacheItem("X-Javascript", 1, CacheItem.Intervall.days, CacheItem.Modus.access, "application/x-javascript", CacheItem.Groups.xcomponent));
            listCacheItems.Add(new CacheItem("X-Components", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "text/x-component", CacheItem.Groups.xcomponent));

            // A Time of 0 gives lines such as "access plus 0 seconds", so these types expire as
            // soon as they are fetched.
            listCacheItems.Add(new CacheItem("JSON", 0, CacheItem.Intervall.seconds, CacheItem.Modus.access, "application/json", CacheItem.Groups.datainterchange));
            listCacheItems.Add(new CacheItem("JSON-LD", 0, CacheItem.Intervall.seconds, CacheItem.Modus.access, "application/ld+json", CacheItem.Groups.datainterchange));
            listCacheItems.Add(new CacheItem("XML", 0, CacheItem.Intervall.seconds, CacheItem.Modus.access, "text/xml", CacheItem.Groups.datainterchange));


            listCacheItems.Add(new CacheItem("X-Icon", 1, CacheItem.Intervall.month, CacheItem.Modus.access, "image/x-icon", CacheItem.Groups.xicon));

            listCacheItems.Add(new CacheItem("Web App Manifest", 0, CacheItem.Intervall.seconds, CacheItem.Modus.access, "application/x-web-app-manifest+json", CacheItem.Groups.manifest));
            listCacheItems.Add(new CacheItem("Cache-Manifest", 0, CacheItem.Intervall.seconds, CacheItem.Modus.access, "text/cache-manifest", CacheItem.Groups.manifest));

            listCacheItems.Add(new CacheItem("Atom", 1, CacheItem.Intervall.hours, CacheItem.Modus.access, "application/atom+xml", CacheItem.Groups.feeds));
            listCacheItems.Add(new CacheItem("RSS", 1, CacheItem.Intervall.hours, CacheItem.Modus.access, "application/rss+xml", CacheItem.Groups.feeds));
        }




    }

}
