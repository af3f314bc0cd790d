using System;
using System.Xml;
using FTP.Logic.SFTPLogic;

namespace FTP.Logic
{
    /// <summary>
    /// One connection profile: server, login, start folder and transfer options. Profiles are
    /// kept by ManageProfiles and written as "ftpsettings" elements of its XML file.
    /// </summary>
    public class FTPSetting
    {
        #region Global Variables

        private const string xmlElementName = "ftpsettings";

        private string profilname;
        private string servername;
        private string username;
        private string password;
        private string directories;
        private bool hidePasswort;
        private bool sslTlsEncryption;
        private bool sftp;
        private uint numThreads;
        private bool autoDelete;
        private string uniqueID;

        #endregion

        #region Getter and Setter

        public string Profilname
        {
            get { return profilname; }
            set { profilname = value; }
        }

        /// <summary>
        /// Host name or address, optionally followed by ":port", e.g. "127.0.0.1:2121".
        /// </summary>
        public string Servername
        {
            get { return servername; }
            set { servername = value; }
        }

        /// <summary>
        /// Servername without a trailing ":port".
        /// </summary>
        public string ServernameWithoutPort
        {
            get
            {
                int pos = (servername ?? String.Empty).LastIndexOf(':');
                return pos < 0 ? servername : servername.Substring(0, pos);
            }
        }

        /// <summary>
        /// The port given in Servername, else the protocol's usual port: 22 with SFTP, 21 otherwise.
        /// </summary>
        public int Port
        {
            get
            {
                int pos = (servername ?? String.Empty).LastIndexOf(':');
                int port;
                if (pos >= 0 && int.TryParse(servername.Substring(pos + 1), out port))
                {
                    return port;
                }
                return sftp ? 22 : 21;
            }
        }

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Remote folder of the profile, e.g. "/htdocs".
        /// </summary>
        public string Directories
        {
            get { return directories; }
            set { directories = value; }
        }

        public bool HidePasswort
        {
            get { return hidePasswort; }
            set { hidePasswort = value; }
        }

        public bool SSLTLSEncryption
        {
            get { return sslTlsEncryption; }
            set { sslTlsEncryption = value; }
        }

        public bool SFTP
        {
            get { return sftp; }
            set { sftp = value; }
        }

        public uint NumThreads
        {
            get { return numThreads; }
            set { numThreads = value; }
        }

        public bool AutoDelete
        {
            get { return autoDelete; }
            set { autoDelete = value; }
        }

        /// <summary>
        /// Identifies the profile; every new or cloned profile gets its own.
        /// </summary>
        public string UniqueID
        {
            get { return uniqueID; }
            set { uniqueID = value; }
        }

        #endregion

        #region Constructor

        public FTPSetting()
        {
            profilname = String.Empty;
            servername = String.Empty;
            username = String.Empty;
            password = String.Empty;
            directories = String.Empty;
            numThreads = 1;
            uniqueID = Guid.NewGuid().ToString();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies all values into a new profile that has its own UniqueID.
        /// </summary>
        public FTPSetting Clone()
        {
            FTPSetting copy = (FTPSetting)this.MemberwiseClone();
            copy.uniqueID = Guid.NewGuid().ToString();
            return copy;
        }

        /// <summary>
        /// Tests the connection with the profile's own protocol (SFTP or FTP/FTPS); on failure
        /// errormessage holds the reason.
        /// </summary>
        public bool CheckConnection(out string errormessage)
        {
            if (sftp)
            {
                return new SFTPConnector(this).CheckFTPConnection(out errormessage);
            }
            return new FTP(this).CheckFTPConnection(out errormessage);
        }

        /// <summary>
        /// Reads the values from an "ftpsettings" element; missing values keep their defaults.
        /// </summary>
        public void ReadFTPSettingsFromXML(XmlNode settings)
        {
            profilname = ReadValue(settings, "Profilname", profilname);
            servername = ReadValue(settings, "Servername", servername);
            username = ReadValue(settings, "Username", username);
            password = ReadValue(settings, "Password", password);
            directories = ReadValue(settings, "Directories", directories);
            hidePasswort = Convert.ToBoolean(ReadValue(settings, "HidePasswort", hidePasswort.ToString()));
            sslTlsEncryption = Convert.ToBoolean(ReadValue(settings, "SSLTLSEncryption", sslTlsEncryption.ToString()));
            sftp = Convert.ToBoolean(ReadValue(settings, "SFTP", sftp.ToString()));
            numThreads = Convert.ToUInt32(ReadValue(settings, "NumThreads", numThreads.ToString()));
            autoDelete = Convert.ToBoolean(ReadValue(settings, "AutoDelete", autoDelete.ToString()));
            uniqueID = ReadValue(settings, "UniqueID", uniqueID);
        }

        /// <summary>
        /// Appends this profile as an "ftpsettings" element to parent.
        /// </summary>
        public void AddFTPSettingsToXML(XmlDocument xmlDoc, XmlElement parent)
        {
            XmlElement settings = xmlDoc.CreateElement(xmlElementName);
            AddValue(xmlDoc, settings, "Profilname", profilname);
            AddValue(xmlDoc, settings, "Servername", servername);
            AddValue(xmlDoc, settings, "Username", username);
            AddValue(xmlDoc, settings, "Password", password);
            AddValue(xmlDoc, settings, "Directories", directories);
            AddValue(xmlDoc, settings, "HidePasswort", hidePasswort.ToString());
            AddValue(xmlDoc, settings, "SSLTLSEncryption", sslTlsEncryption.ToString());
            AddValue(xmlDoc, settings, "SFTP", sftp.ToString());
            AddValue(xmlDoc, settings, "NumThreads", numThreads.ToString());
            AddValue(xmlDoc, settings, "AutoDelete", autoDelete.ToString());
            AddValue(xmlDoc, settings, "UniqueID", uniqueID);
            parent.AppendChild(settings);
        }

        private static string ReadValue(XmlNode settings, string name, string defaultValue)
        {
            XmlElement element = settings[name];
            return element != null ? element.InnerText : defaultValue;
        }

        private static void AddValue(XmlDocument xmlDoc, XmlElement settings, string name, string value)
        {
            XmlElement element = xmlDoc.CreateElement(name);
            element.InnerText = value ?? String.Empty;
            settings.AppendChild(element);
        }

        #endregion
    }
}
