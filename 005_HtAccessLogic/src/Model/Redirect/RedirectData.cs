using System.Collections.Generic;
using System.Xml;

namespace HtAccessLogic.Model.Redirect
{
    public class RedirectData : AHtAccessData
    {        
        public const string REDIRECT = "REDIRECT";

        private List<IRedirectData> _redirects = new List<IRedirectData>();

        public List<IRedirectData> Redirects
        {
            get => _redirects;
            set => _redirects = value;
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
            if (this.RedirectActiv) {
                result += "RewriteEngine On\r\n";

                foreach (var item in Redirects)
                {
                    result += "Redirect 301 " + item.SourceUrl + " " + item.TargetUrl + "\r\n";
                }

                if (HttpToHttps) {
                    result += "RewriteCond %{HTTPS} !=on\r\n";
                    result += "RewriteRule ^(.*)$ https://%{SERVER_NAME}/$1 [R=301,L]\r\n";
                }
            }

            result += "# END Redirect\r\n";
            return result;            
        }


        public override void Load(XmlDocument doc, XmlNode n)
        {
            base.Load(doc, n);
            HttpToHttps = LoadSaveLogic.GetNode(n, "HTTPS", false);
            RedirectActiv = LoadSaveLogic.GetNode(n, "RedirectActiv", false);
            _redirects.Clear();
            XmlNodeList redirectNodes = n.SelectNodes("redirects/redirect");
            foreach (XmlNode item in redirectNodes)
            {
                var rd = new SimpleRedirectData();
                rd.SourceUrl = LoadSaveLogic.GetNode(item, "SourceUrl", "");
                rd.TargetUrl = LoadSaveLogic.GetNode(item,"TargetUrl", "");
                _redirects.Add(rd);
            }
        }

        public override void Save(XmlDocument doc, XmlElement n)
        {
            base.Save(doc, n);
            LoadSaveLogic.AddElement(doc, n, "HTTPS", this.HttpToHttps);
            LoadSaveLogic.AddElement(doc, n, "RedirectActiv", this.RedirectActiv);
            XmlElement rn = doc.CreateElement("redirects");
            n.AppendChild(rn);
            foreach (var item in _redirects)
            {
                XmlElement el = doc.CreateElement("redirect");
                rn.AppendChild(el);
                LoadSaveLogic.AddElement(doc, el, "SourceUrl", item.SourceUrl);
                LoadSaveLogic.AddElement(doc, el, "TargetUrl", item.TargetUrl);

            }

        }
    }
}
