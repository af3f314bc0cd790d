/*
 * Holds the version numbers, links and setup parameter that an update server publishes, filled by
 * ReadFromXml from an XML string with an /xml root. UpdateLogic.LoadRemoteData creates an
 * instance, and UpdateNeeded compares its three version numbers with the local UpdaterData.
 */
using System;
using System.Xml;

namespace UpdaterLogic
{
    public class RemoteUpdateData
    {
        public bool IsValid { get; set; }
        public Int32 MajorVersion { get; set; }
        public Int32 MinorVersion { get; set; }
        public Int32 BugfixVersion { get; set; }
        public string DownloadURL { get; set; }
        public string SoftwareURL { get; set; }
        public string InformationURL { get; set; }
        public string SetupParam { get; set; }

        public DateTime ReleaseDate { get; set; }
        

        public RemoteUpdateData()
        {
            MajorVersion = 0;
            MinorVersion = 0;
            BugfixVersion = 0;
            DownloadURL = string.Empty;
            SetupParam = string.Empty;
            SoftwareURL = string.Empty;
            IsValid = false;
        }

        public string GetVersionString()
        {
            return MajorVersion.ToString() + "." + MinorVersion.ToString() + "." + BugfixVersion.ToString();
        }

        public void ReadFromXml(string xml)
        {
            
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // while it is loaded.
            doc.XmlResolver = null;
            doc.LoadXml(xml);



            XmlNode node = doc.SelectSingleNode("/xml/version");
            // A missing version node or attribute throws NullReferenceException, and text outside
            // the Int16 range of -32768 to 32767 or non-numeric text throws.
            MajorVersion = Convert.ToInt16(node.Attributes["major"].Value);
            MinorVersion = Convert.ToInt16(node.Attributes["minor"].Value);
            BugfixVersion = Convert.ToInt16(node.Attributes["bugfix"].Value);

            DownloadURL = doc.SelectSingleNode("/xml/url").InnerText;
            InformationURL = doc.SelectSingleNode("/xml/infourl").InnerText;
            try
            {
                // This node is optional: when it is absent, the null-conditional gives null.
                SoftwareURL = doc.SelectSingleNode("/xml/software_url")?.InnerText;
            }
            catch
            {

            }

            try
            {
                // An absent node passes null, which Convert turns into DateTime.MinValue; text
                // that cannot be parsed throws, is swallowed, and leaves ReleaseDate unchanged.
                this.ReleaseDate = Convert.ToDateTime(doc.SelectSingleNode("/xml/releaseDate")?.InnerText);
            }
            catch
            {

            }
            SetupParam = doc.SelectSingleNode("/xml/setup_param").InnerText;
            // This line is reached only after all required nodes were read, so any earlier
            // exception leaves IsValid false.
            IsValid = true;
        }

    }
}
