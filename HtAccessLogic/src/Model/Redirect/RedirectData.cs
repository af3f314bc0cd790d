/*
 * Produces the redirect section: an optional RewriteEngine On line with an optional HTTP-to-HTTPS
 * rule, followed by the GenerateItems output. Redirects exposes the item list. Load reads the
 * flags, calls LoadItems and then appends one RedirectItem for each redirects/redirect element.
 */
using System.Collections.Generic;
using System.Xml;

namespace HtAccessLogic.Model.Redirect
{
    public partial class RedirectData : AHtAccessData
    {        
        public const string REDIRECT = "REDIRECT";

        public List<RedirectItem> Redirects
        {
            get => _items;
            set => _items = value;
        }

        public bool HttpToHttps { get; set; }
        public bool RedirectActiv { get; set; }

        public RedirectData()
        {
            _dataType = REDIRECT;
        }

        public override string Generate()
        {
            if (!Enabled) return "";
            string result = "# Begin Redirect\r\n";
            // HttpToHttps has an effect only while RedirectActiv is on.
            if (this.RedirectActiv) {
                result += "RewriteEngine On\r\n";

                if (HttpToHttps) {
                    result += "RewriteCond %{HTTPS} !=on\r\n";
                    // A request whose HTTPS variable is not "on" is sent to the same server name
                    // over https with a permanent 301, carrying the path captured as $1. L stops
                    // later rules in this pass. In .htaccess the matched path has no leading
                    // slash, hence the "/" before $1.
                    result += "RewriteRule ^(.*)$ https://%{SERVER_NAME}/$1 [R=301,L]\r\n";
                }
            }

            result += GenerateItems();
            result += "# END Redirect\r\n";
            return result;            
        }


        public override void Load(XmlDocument doc, XmlNode n)
        {
            base.Load(doc, n);
            // The flag is stored under the element name HTTPS.
            HttpToHttps = LoadSaveLogic.GetNode(n, "HTTPS", false);
            RedirectActiv = LoadSaveLogic.GetNode(n, "RedirectActiv", false);
            LoadItems(doc, n);
            // These RedirectItems are added after LoadItems has run, to the same list.
            XmlNodeList redirectNodes = n.SelectNodes("redirects/redirect");
            foreach (XmlNode item in redirectNodes)
            {
                var rd = new RedirectItem();
                rd.SourceUrl = LoadSaveLogic.GetNode(item, "SourceUrl", "");
                rd.TargetUrl = LoadSaveLogic.GetNode(item,"TargetUrl", "");
                _items.Add(rd);
            }
        }

        public override void Save(XmlDocument doc, XmlElement n)
        {
            base.Save(doc, n);
            LoadSaveLogic.AddElement(doc, n, "HTTPS", this.HttpToHttps);
            LoadSaveLogic.AddElement(doc, n, "RedirectActiv", this.RedirectActiv);
            SaveItems(doc, n);

        }
    }
}
