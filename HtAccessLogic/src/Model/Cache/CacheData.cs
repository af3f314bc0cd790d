/*
 * Builds the cache section of the .htaccess from a set of switches. It writes a FilesMatch block
 * for common static file extensions with optional mod_expires rules, an optional mod_headers block
 * of fixed Cache-Control lifetimes, and an optional block that drops Last-Modified and ETag. The
 * Get methods return fixed lists of "type "interval"" lines joined by CRLF, and ExpiresByType
 * turns each list into directives. Each switch is a bool property saved and loaded under its own
 * name, and GenerateItems, LoadItems and SaveItems run last in Generate, Load and Save.
 */
using System.Xml;

namespace HtAccessLogic.Model.Cache
{
    public partial class CacheData : AHtAccessData
    {
        /// <summary>
        /// DataType key of this section.
        /// </summary>
        public const string CACHE = "CACHE";

        /// <summary>
        /// Master switch: when false, Generate writes none of the cache blocks, only the leading
        /// line break and the item output.
        /// </summary>
        public bool ActivateCache {get;set;}
        public bool MimeTypes { get; set; }
        public bool Html { get; set; }
        public bool Markup { get; set; }
        public bool MSOffice { get; set; }
        public bool OpenDocument { get; set; }
        public bool CustomData { get; set; }
        /// <summary>
        /// Adds the mod_headers block of fixed Cache-Control values.
        /// </summary>
        public bool CacheControlActiv { get; set; }
        /// <summary>
        /// Opens the mod_expires block; every list switch except CustomData writes only while this
        /// is on.
        /// </summary>
        public bool ExpiresCacheActiv { get; set; }

        /// <summary>
        /// Adds the block that removes the Last-Modified and ETag headers and turns off FileETag.
        /// </summary>
        public bool IgnorNoLastModified { get; set; }

        /// <summary>
        /// Free text written as it stands when CustomData is on, with no ExpiresByType prefix
        /// added.
        /// </summary>
        public string ContentType { get; set; }

        public string GetCacheCustomData() {
            return "text/css \"access plus 1 month\"\r\n" +
                "text/x-javascript \"access plus 1 month\"\r\n" +
                "application/x-javascript \"access plus 1 month\"\r\n" +
                "image/x-icon \"access plus 1 year\"\r\n" +
                "image/jpeg \"access plus 1 month\"\r\n" +
                "image/gif                              \"access plus 1 month\"\r\n" +
                "image/png                            \"access plus 1 month\"\r\n" +                      
                ".woff 	application/font-woff";                         
        }


        /// <summary>
        /// An interval of zero seconds makes JSON, XML and HTML expire at the moment they are
        /// fetched.
        /// </summary>
        public string GetCacheHTML() {
            return "application/json \"access plus 0 seconds\"\r\n" +
                  "text/xml                               \"access plus 0 seconds\"\r\n" +
                  "text/html              \"access plus 0 seconds\"";                 
        }

        public string GetCacheMarkup()
        {
            return "text/markdown \"access plus 0 seconds\"";
        }

        /// <summary>
        /// Five days for the older Word and Excel types.
        /// </summary>
        public  string GetCacheMSOffice()
        {
            return "application/msword \"access plus 5 days\"\r\n" +
                                               "application/vnd.ms-word.document.12 \"access plus 5 days\"\r\n" +
                                               "application/vnd.ms-word.document.12.macroEnabled \"access plus 5 days\"\r\n" +
                                               "application/vnd.ms-excel.sheet.12 \"access plus 5 days\"\r\n" +
                                               "application/vnd.ms-excel.sheet.12.macroEnabled \"access plus 5 days\"";
        }

        /// <summary>
        /// Five days for OpenDocument and Office Open XML types; each line becomes its own
        /// ExpiresByType directive.
        /// </summary>
        public string GetCacheOpenDocument() {
            return "application/vnd.oasis.opendocument.text \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.text-template \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.graphics \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.graphics-template \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.text-web \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.text-master \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.presentation \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.presentation-template \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.spreadsheet \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.spreadsheet-template \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.chart \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.chart-template \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.image \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.image-template \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.formula \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.formula-template \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.text-global \"access plus 5 days\"\r\n" +
                                               "application/vnd.oasis.opendocument.database \"access plus 5 days\"\r\n" +
                                               "application/vnd.openxmlformats-officedocument.wordprocessingml.document \"access plus 5 days\"\r\n" +
                                               "application/vnd.openxmlformats-officedocument.wordprocessingml.template \"access plus 5 days\"\r\n" +
                                               "application/vnd.openxmlformats-officedocument.presentationml.presentation \"access plus 5 days\"\r\n" +
                                               "application/vnd.openxmlformats-officedocument.presentationml.slideshow \"access plus 5 days\"\r\n" +
                                               "application/vnd.openxmlformats-officedocument.presentationml.template \"access plus 5 days\"\r\n" +
                                               "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet \"access plus 5 days\"\r\n" +
                                               "application/vnd.openxmlformats-officedocument.spreadsheetml.template \"access plus 5 days\"\r\n" +
                                               "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.macroEnabled.12 \"access plus 5 days\"\r\n" +
                                               "application/vnd.openxmlformats-officedocument.wordprocessingml.template.macroEnabled.12 \"access plus 5 days\"\r\n" +
                                               "application/vnd.openxmlformats-officedocument.presentationml.template.macroEnabled.12 \"access plus 5 days\"\r\n" +
                                               "application/vnd.openxmlformats-officedocument.spreadsheetml.template.macroEnabled.12 \"access plus 5 days\"";
        }

        /// <summary>
        /// Three days for stylesheets, scripts, JSON and XML, and one year for icons, images, fonts
        /// and MP4 media. The tabs and spaces between type and interval are copied into the output,
        /// where Apache reads them as ordinary whitespace.
        /// </summary>
        public string GetCacheMimeTypes()
        {
            return "text/css										      \"access plus 3 days\"\r\n" +
                   "text/x-javascript  \"access plus 3 days\"\r\n" +
                "application/javascript  \"access plus 3 days\"\r\n" +
                "application/json       " + "                 \"access plus 3 days\"\r\n" +
                "application/ld+json     "+ "                   \"access plus 3 days\"\r\n" +
                "application/schema+json   " + "            \"access plus 3 days\"\r\n" +
                "application/vnd.geo+json    "+ "            \"access plus 3 days\"\r\n" +
                "application/xml				       \"access plus 3 days\"\r\n" +
                "text/xml" + "							\"access plus 3 days\"\r\n" +
                "image/x-icon			\"access plus 1 year\"\r\n" +
                "image/gif			\"access plus 1 year\"\r\n" +
                "image/jpeg			\"access plus 1 year\"\r\n" +
                "image/png				 	\"access plus 1 year\"\r\n" +
                "image/svg+xml				 	\"access plus 1 year\"\r\n" +
                 "application/font-woff   " + "            \"access plus 1 year\"\r\n" +
                "image/webp		         " + "                 \"access plus 1 year\"\r\n" +
                "font/woff         "      + "                  \"access plus 1 year\"\r\n" +
                "audio/mp4         "       + "             \"access plus 1 year\"\r\n" +
                "video/mp4         "       + "             \"access plus 1 year\"";
        }


        /// <summary>
        /// Puts the ExpiresByType directive in front of every "type "interval"" line of a list.
        /// </summary>
        private static string ExpiresByType(string lines)
        {
            // Only line breaks receive the prefix, so the first line needs the one in front. For
            // example, "a "x"" CRLF "b "y"" becomes "ExpiresByType a "x"" CRLF "ExpiresByType b
            // "y"". A list with no trailing CRLF gets no dangling prefix.
            return "ExpiresByType " + lines.Replace("\r\n", "\r\nExpiresByType ");
        }

        /// <summary>
        /// Returns "" when disabled. Otherwise the text starts with a line break and ends with the
        /// GenerateItems output, whether or not ActivateCache is set.
        /// </summary>
        public override string Generate()
        {
            if (!Enabled) return "";
            string result = "\r\n";

            if (this.ActivateCache)
            {
                result += "# BEGINN CACHE\r\n";
                // Everything up to </FilesMatch> applies only to files whose names end in one of
                // these extensions.
                result += "<FilesMatch \"\\.(appcache|atom|bmp|crx|css|cur|eot|f4[abpv]|flv|gif|htc|ic[os]|jpe?g|m4a|m4[bpr]|manifest|map|mp4|oex|og[agv]|opus|otf|pdf|png|rdf|rss|safariextz|svgz?|swf|tt[cf]|txt|vcf|vtt|webapp|web[mp]|webm|webp|woff2?|xml|xpi)$\">\r\n";
                // Wrapping the expiry rules in IfModule keeps the file valid on servers without
                // mod_expires.
                if (ExpiresCacheActiv)  result += "<IfModule mod_expires.c>\r\nExpiresActive On\r\n";

                // The lists are expiry rules, so they are written only inside the mod_expires block
                // above, each line as an ExpiresByType directive.
                if (ExpiresCacheActiv && MimeTypes) result += ExpiresByType(GetCacheMimeTypes()) + "\r\n";
                // Written whether or not ExpiresCacheActiv is set and with no ExpiresByType
                // prefix, so ContentType must hold complete directives.
                if (CustomData) result += ContentType + "\r\n";
                if (ExpiresCacheActiv && Html) result += ExpiresByType(GetCacheHTML()) + "\r\n";
                if (ExpiresCacheActiv && Markup) result += ExpiresByType(GetCacheMarkup()) + "\r\n";
                if (ExpiresCacheActiv && MSOffice) result += ExpiresByType(GetCacheMSOffice()) + "\r\n";
                if (ExpiresCacheActiv && OpenDocument) result += ExpiresByType(GetCacheOpenDocument()) + "\r\n";
            
                // Closes the IfModule only when it was opened above, which keeps the blocks
                // nested.
                if (ExpiresCacheActiv) result += "</IfModule>\r\n";

                result += "</FilesMatch>\r\n\r\n";

                // Cache-Control lifetimes are in seconds: 564800 is about 6.5 days, 604800 is
                // exactly 7 days and 216000 is 60 hours. Scripts and pages are marked private, so
                // only the browser may store them, and the must-revalidate entries have to be
                // checked with the server once stale.
                if (CacheControlActiv) { 
                result += "<IfModule mod_headers.c>\r\n";
                    result += "<filesmatch \"\\.(flv|ico|gif|jpg|jpeg|png|svg|svgz|swf|eot|otf|woff|woff2|ttf|webp|appcache|manifest|htc|crx|oex|xpi|safariextz|vcf)$\">\r\n";
                result += "Header set Cache-Control \"max-age=564800, public\"\r\n";
                result += "</filesmatch>\r\n";
                result += "<filesmatch \"\\.(css)$\">\r\n";
                result += "Header set Cache-Control \"max-age=604800, public\"\r\n";
                result += "</filesmatch>\r\n";
                result += "<filesmatch \"\\.(js)$\">\r\n";
                result += "Header set Cache-Control \"max-age=216000, private\"\r\n";
                result += "</filesmatch>\r\n";
                result += "<filesmatch \"\\.(xml|txt)$\">\r\n";
                result += "Header set Cache-Control \"max-age=216000, public, must-revalidate\"\r\n";
                result += "</filesmatch>\r\n";
                result += "<filesmatch \"\\.(html|htm|md|php)$\">\r\n";
                result += "Header set Cache-Control \"max-age=216000, private, must-revalidate\"\r\n";
                result += "</filesmatch>\r\n";
                result += "</IfModule>\r\n\r\n";
                }

                // Without Last-Modified and ETag, clients cannot make conditional requests and
                // rely on the expiry and Cache-Control values above.
                if (IgnorNoLastModified)
                {
                    result += "<IfModule mod_headers.c>\r\n";
                    result += "Header unset Last-Modified\r\n";
                    result += "Header unset ETag\r\n";
                    result += "FileETag none\r\n";
                    result += "</IfModule>\r\n\r\n";
                }                

                result += "# END CACHE\r\n";
            }

            // Item output is appended after the cache blocks, and also when ActivateCache is off.
            result += GenerateItems();
            return result;
        }

        /// <summary>
        /// Every switch falls back to false and ContentType to empty when its element is missing,
        /// so a file without an element loads with that part off.
        /// </summary>
        public override void Load(XmlDocument doc, XmlNode n)
        {
            base.Load(doc, n);
            this.ActivateCache = LoadSaveLogic.GetNode(n, "ActivateCache", false);
            this.MimeTypes = LoadSaveLogic.GetNode(n, "MimeTypes", false);
            this.Html = LoadSaveLogic.GetNode(n, "Html", false);
            this.Markup = LoadSaveLogic.GetNode(n, "Markup", false);
            this.MSOffice = LoadSaveLogic.GetNode(n, "MSOffice", false);
            this.OpenDocument = LoadSaveLogic.GetNode(n, "OpenDocument", false);
            this.CustomData = LoadSaveLogic.GetNode(n, "CustomData", false);
            this.ContentType = LoadSaveLogic.GetNode(n, "ContentType", "");
            this.CacheControlActiv = LoadSaveLogic.GetNode(n, "CacheControlActiv", false);
            this.ExpiresCacheActiv = LoadSaveLogic.GetNode(n, "ExpiresCacheActiv",false);
            this.IgnorNoLastModified = LoadSaveLogic.GetNode(n, "IgnorNoLastModified", false);
            // Items are loaded last, after the base Enabled flag and all switches.
            LoadItems(doc, n);
        }

        /// <summary>
        /// Element names match the names Load reads; the bool overload of AddElement stores each
        /// switch as "True" or "False".
        /// </summary>
        public override void Save(XmlDocument doc, XmlElement n)
        {
            base.Save(doc, n);

            LoadSaveLogic.AddElement(doc, n, "ActivateCache", ActivateCache);
            LoadSaveLogic.AddElement(doc, n, "MimeTypes", MimeTypes);
            LoadSaveLogic.AddElement(doc, n, "Html", Html);
            LoadSaveLogic.AddElement(doc, n, "Markup", Markup);
            LoadSaveLogic.AddElement(doc, n, "MSOffice", MSOffice);
            LoadSaveLogic.AddElement(doc, n, "OpenDocument", OpenDocument);
            LoadSaveLogic.AddElement(doc, n, "CustomData", CustomData);
            LoadSaveLogic.AddElement(doc, n, "ContentType", ContentType);
            LoadSaveLogic.AddElement(doc, n, "CacheControlActiv", CacheControlActiv);
            LoadSaveLogic.AddElement(doc, n, "ExpiresCacheActiv", ExpiresCacheActiv);
            LoadSaveLogic.AddElement(doc, n, "IgnorNoLastModified", IgnorNoLastModified);
            SaveItems(doc, n);
        }
    }
}
