/*
 * Pairs an Original text with an Output text and offers a copy and XML Save and Load under the
 * element names Output and Original.
 */
using System.Xml;

namespace HtAccessLogic.Model.Rewrite
{
    public class RewriteItem
    {
        public string Output { get; set; }
        public string Original { get; set; }

        public RewriteItem()
        {
            Output = "";
            Original = "";
        }

        public RewriteItem(string output, string original)
        {
            Output = output;
            Original = original;
        }

        /// <summary>
        /// Returns a separate instance, so edits to the copy leave this item unchanged.
        /// </summary>
        public RewriteItem CopyObject()
        {
            RewriteItem ret = new RewriteItem();

            ret.Original = Original;
            ret.Output = Output;

            return ret;
        }

        internal void Save(XmlDocument doc, XmlElement xmlItem)
        {
            LoadSaveLogic.AddElement(doc, xmlItem, "Output", Output);
            LoadSaveLogic.AddElement(doc, xmlItem, "Original", Original);
        }

        internal void Load(XmlNode node)
        {
            // Missing elements load as empty strings.
            Output = LoadSaveLogic.GetNode(node, "Output", "");
            Original = LoadSaveLogic.GetNode(node, "Original", "");
        }
    }
}
