/*
 * Produces the compression section from two switches: a fixed mod_deflate block that compresses
 * text, script, XML and feed types, and a fixed mod_gzip block. Both blocks are constants, and
 * Generate wraps the chosen ones in BEGINN and END COMPRESS comment lines.
 */
using System.Text;
using System.Xml;

namespace HtAccessLogic.Model
{
    public class CompressData : AHtAccessData
    {
        public const string COMPRESS = "COMPRESS";

        public bool ModuleDeflate { get; set; }

        public bool ModuleGZIP { get; set; }

        public CompressData()
        {
            _dataType = COMPRESS;
        }

        /// <summary>
        /// Lines inside the constant end in LF while Generate adds CRLF after each block, so the
        /// output mixes both endings; Apache reads either.
        /// </summary>
        public const string Deflate = "# Begin Deflate Compression by FileType\n" +
        "<IfModule mod_deflate.c>\n" +
        "AddOutputFilterByType DEFLATE text/plain\n" +
        "AddOutputFilterByType DEFLATE text/html\n" +
        "AddOutputFilterByType DEFLATE text/xml\n" +
        "AddOutputFilterByType DEFLATE text/css\n" +
        "AddOutputFilterByType DEFLATE text/javascript\n" +
        "AddOutputFilterByType DEFLATE application/xml\n" +
        "AddOutputFilterByType DEFLATE application/xhtml+xml\n" +
        "AddOutputFilterByType DEFLATE application/rss+xml\n" +
        "AddOutputFilterByType DEFLATE application/atom+xml\n" +
        "AddOutputFilterByType DEFLATE application/javascript\n" +
        "AddOutputFilterByType DEFLATE application/x-javascript\n" +
        "AddOutputFilterByType DEFLATE application/x-shockwave-flash\n" +
        "</IfModule>\n"+
        "# End Deflate Compression by FileType";

        /// <summary>
        /// Each block sits inside IfModule, so it has no effect on a server without that module.
        /// </summary>
        public const string Gzip = "# Begin gzip Compression\n" +
         "<IfModule mod_gzip.c>\n" +
         "mod_gzip_on Yes\n" +
         "mod_gzip_dechunk Yes\n" +
         "mod_gzip_item_include file\U000000A0\U000000A0\U000000A0\U000000A0\U000000A0 \\.(html?|txt|css|js|php|pl)$\n" +
         "mod_gzip_item_include handler\U000000A0\U000000A0 ^cgi-script$\n" +
         "mod_gzip_item_include mime\U000000A0\U000000A0\U000000A0\U000000A0\U000000A0 ^text/.*\n" +
         "mod_gzip_item_include mime\U000000A0\U000000A0\U000000A0\U000000A0\U000000A0 ^application/x-javascript.*\n" +
         "mod_gzip_item_exclude mime\U000000A0\U000000A0\U000000A0\U000000A0\U000000A0 ^image/.*\n" +
         "mod_gzip_item_exclude rspheader ^Content-Encoding:.*gzip.*\n" +
         "</IfModule>\n" +
         "# End gzip Compression";

        
        public override string Generate()
        {
            // When the section is enabled, the header and footer lines are written even if neither
            // module is chosen.
            if (!Enabled) return "";
            string result = "# BEGINN COMPRESS\r\n";
            if (ModuleDeflate)
            {
                result += Deflate + "\r\n";
            }

            if (ModuleGZIP)
            {
                result += Gzip + "\r\n";
            }
            result += "# END COMPRESS\r\n";
            return result;
        }

        /// <summary>
        /// Missing elements leave both modules off.
        /// </summary>
        public override void Load(XmlDocument doc, XmlNode n)
        {
            base.Load(doc, n);
            ModuleDeflate = LoadSaveLogic.GetNode(n, "ModuleDeflate",false);
            ModuleGZIP = LoadSaveLogic.GetNode(n, "ModuleGZIP", false);
        }

        public override void Save(XmlDocument doc, XmlElement n)
        {
            base.Save(doc, n);
            LoadSaveLogic.AddElement(doc, n, "ModuleDeflate", ModuleDeflate);
            LoadSaveLogic.AddElement(doc, n, "ModuleGZIP", ModuleGZIP);
        }
    }
}
