/*
 * Produces the rewrite section from a www redirect switch and two user lists, conditions and
 * rules, each written as one RewriteCond or RewriteRule line. Rules and Conditions hand out the
 * live lists, so callers edit them in place. Load clears both lists before reading, so loading
 * twice does not double them. Save stores them under element names that differ from the property
 * names.
 */
using System.Collections.Generic;
using System.Xml;

namespace HtAccessLogic.Model.Rewrite
{
    public partial class RewriteData : AHtAccessData
    {        
        public const string REWRITE = "REWRITE";      
        public const string RW_COND_INDIVID = "COND_INDIVID";
        public const string RW_RULE_INDIVID = "RULE_INDIVID";

        private List<RewriteRule> _rules = new List<RewriteRule>();
        private List<RewriteCond> _conds = new List<RewriteCond>();

        public bool RedirectToWww { get; set; }
        public bool RewriteActiv { get; set; }

        /// <summary>
        /// Returns the field itself, so additions and removals show in the next Generate and Save.
        /// </summary>
        public IList<RewriteRule> Rules { get => _rules; }
        public IList<RewriteCond> Conditions { get => _conds; }

        public RewriteData()
        {
            _dataType = REWRITE;
            RedirectToWww = false;
        }

        public override string Generate()
        {
            if (!Enabled) return "";
            string result = "# Begin Rewriterule\r\n";
            // Only the header and footer are written unless RewriteActiv is on.
            if (RewriteActiv) {
                result += "RewriteEngine On\r\n";

                result += "\r\n";

                if (RedirectToWww)
                {
                    result += "#non www to www\r\n";
                    result += "RewriteCond %{HTTP_HOST} !www\\.(.*)\r\nRewriteRule (.*) https://www.%{HTTP_HOST}%{REQUEST_URI} [R=301,L]\r\n";
                    result += "#https to http check\r\n";
                }
            
                // A blank line separates each non-empty list from the text before it.
                if (_conds.Count > 0) result += "\r\n";
                foreach (var cond in _conds)
                {
                    // For example, test string %{REQUEST_FILENAME}, pattern !-f and option NC give
                    // "RewriteCond %{REQUEST_FILENAME} !-f [NC]". All conditions are written
                    // before the first rule, and Apache applies a run of conditions to the rule
                    // directly after them.
                    result += "RewriteCond " + cond.TestString + " " + cond.CondPattern + " [" + cond.Option + "]\r\n";
                }
                if (_rules.Count > 0) result += "\r\n";
                foreach (var rule in _rules)
                {
                    // The brackets are written even for an empty option, which gives "[]".
                    result += "RewriteRule " + rule.Pattern + " " + rule.Substitution + " [" + rule.Option + "]\r\n";
                }
            }

            result += "# END Rewriterule\r\n";
            return result;            
        }


        public override void Load(XmlDocument doc, XmlNode n)
        {
            base.Load(doc, n);
            // The www flag is stored under the element name RDomainWoww.
            this.RedirectToWww = LoadSaveLogic.GetNode(n, "RDomainWoww", false);
            this.RewriteActiv = LoadSaveLogic.GetNode(n, "RewriteActiv", false);
            _rules.Clear();
            XmlNodeList ruleNodes = n.SelectNodes("rewriterules/rewriterule");
            foreach (XmlNode item in ruleNodes)
            {
                var rule = new RewriteRule();
                // A rule's Pattern is stored under "Cond" and its Substitution under "Rule".
                rule.Pattern = LoadSaveLogic.GetNode(item, "Cond", "");
                rule.Substitution = LoadSaveLogic.GetNode(item, "Rule", "");
                rule.Option = LoadSaveLogic.GetNode(item, "Option", "");
                _rules.Add(rule);
            }
            _conds.Clear();
            XmlNodeList condNodes = n.SelectNodes("rewriteconds/rewritecond");
            foreach (XmlNode item in condNodes)
            {
                var cond = new RewriteCond();
                // A condition's TestString is stored under "Condit" and its CondPattern under
                // "Rule"; Save uses the same names.
                cond.TestString = LoadSaveLogic.GetNode(item, "Condit", "");
                cond.CondPattern = LoadSaveLogic.GetNode(item, "Rule", "");
                cond.Option = LoadSaveLogic.GetNode(item, "Option", "");
                _conds.Add(cond);
            }
            // Items are loaded after both lists are rebuilt.
            LoadItems(doc, n);
        }

        public override void Save(XmlDocument doc, XmlElement n)
        {
            base.Save(doc, n);
            LoadSaveLogic.AddElement(doc, n, "RDomainWoww", this.RedirectToWww);
            LoadSaveLogic.AddElement(doc, n, "RewriteActiv", this.RewriteActiv);
            XmlElement rn = doc.CreateElement("rewriterules");
            n.AppendChild(rn);
            foreach (var item in _rules)
            {
                XmlElement el = doc.CreateElement("rewriterule");
                rn.AppendChild(el);
                LoadSaveLogic.AddElement(doc, el, "Cond", item.Pattern);
                LoadSaveLogic.AddElement(doc, el, "Rule", item.Substitution);
                LoadSaveLogic.AddElement(doc, el, "Option", item.Option);

            }
            XmlElement cn = doc.CreateElement("rewriteconds");
            n.AppendChild(cn);
            foreach (var item in _conds)
            {
                XmlElement el = doc.CreateElement("rewritecond");
                cn.AppendChild(el);
                LoadSaveLogic.AddElement(doc, el, "Condit", item.TestString);
                LoadSaveLogic.AddElement(doc, el, "Rule", item.CondPattern);
                LoadSaveLogic.AddElement(doc, el, "Option", item.Option);

            }
            SaveItems(doc, n);

        }
    }
}
