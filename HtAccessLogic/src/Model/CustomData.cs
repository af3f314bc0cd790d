/*
 * Holds free .htaccess text that Generate writes as it stands under a "# Custom Data" line, saved
 * and loaded as one element.
 */
using System.Xml;

namespace HtAccessLogic.Model
{
    public class CustomData : AHtAccessData
    {

        public const string CUSTOMDATA = "CUSTOMDATA";

        private string _customCode = "";

        public CustomData()
        {
            _dataType = CUSTOMDATA;
        }

        public string CustomCode
        {
            get => _customCode;
            set => _customCode = value;
        }


        public override string Generate()
        {
            if (!Enabled) return "";
            // The text is not escaped or checked; whatever is entered reaches the file unchanged.
            return "# Custom Data\r\n" + _customCode + "\r\n";
        }

        public override void Load(XmlDocument doc, XmlNode n)
        {
            base.Load(doc, n);
            this.CustomCode = LoadSaveLogic.GetNode(n, "CustomCode","");
        }

        public override void Save(XmlDocument doc, XmlElement n)
        {
            base.Save(doc, n);
            LoadSaveLogic.AddElement(doc, n, "CustomCode", CustomCode);
        }
    }
}
