/*
 * Produces ErrorDocument lines for the statuses 400, 401, 402, 403, 404 and 500, one line for each
 * status whose document is not empty. The six documents start empty and are saved and loaded under
 * element names that match their properties.
 */
using System.Xml;

namespace HtAccessLogic.Model
{
    public class ErrorPagesData : AHtAccessData
    {
        public const string ERRORDOC = "ERRORDOC";

        public string Error400 { get; set; }
        public string Error401 { get; set; }
        public string Error402 { get; set; }
        public string Error403 { get; set; }
        public string Error404 { get; set; }
        public string Error500 { get; set; }

        public ErrorPagesData() {
            _dataType = ERRORDOC;
            this.Error400 = string.Empty;
            this.Error401 = string.Empty;
            this.Error402 = string.Empty;
            this.Error403 = string.Empty;
            this.Error404 = string.Empty;
            this.Error500 = string.Empty;
        }

        public override string Generate()
        {
            if (!Enabled) return "";
            // The header is written whenever the section is enabled, even if no document is set.
            return  "# Error Pages\r\n" +
                    AddError(Error400, "400") +
                    AddError(Error401, "401") +
                    AddError(Error402, "402") +
                    AddError(Error403, "403") +
                    AddError(Error404, "404") +
                    AddError(Error500, "500");
        }

        /// <summary>
        /// For example, AddError("/errors/404.html", "404") returns "ErrorDocument 404
        /// /errors/404.html" plus CRLF. An empty document returns an empty string, so that status
        /// is left out.
        /// </summary>
        private string AddError(string document, string statusCode) {
            string result = "";
            if (document != "") 
                result = result + "ErrorDocument " + statusCode +" " +document+ "\r\n";
            return result;
        }

        public override void Load(XmlDocument doc, XmlNode n)
        {
            base.Load(doc, n);
            // A missing element gives an empty document, which Generate skips.
            this.Error400 = LoadSaveLogic.GetNode(n, "Error400", "");
            this.Error401 = LoadSaveLogic.GetNode(n, "Error401", "");
            this.Error402 = LoadSaveLogic.GetNode(n, "Error402", "");
            this.Error403 = LoadSaveLogic.GetNode(n, "Error403", "");
            this.Error404 = LoadSaveLogic.GetNode(n, "Error404", "");
            this.Error500 = LoadSaveLogic.GetNode(n, "Error500", "");    
        }

        public override void Save(XmlDocument doc, XmlElement n)
        {
            base.Save(doc, n);
            LoadSaveLogic.AddElement(doc, n, "Error400", Error400);
            LoadSaveLogic.AddElement(doc, n, "Error401", Error401);
            LoadSaveLogic.AddElement(doc, n, "Error402", Error402);
            LoadSaveLogic.AddElement(doc, n, "Error403", Error403);
            LoadSaveLogic.AddElement(doc, n, "Error404", Error404);
            LoadSaveLogic.AddElement(doc, n, "Error500", Error500);
        }
    }
}
