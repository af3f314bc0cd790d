/*
 * Keeps an in-memory list of FTPSetting profiles and stores it as one XML file, by default in a
 * subfolder of the user's roaming application-data folder. LoadProfiles replaces the list with one
 * FTPSetting per "ftpsettings" element and leaves the parsing of each one to
 * FTPSetting.ReadFTPSettingsFromXML. SaveProfiles writes a new document whose FTPProfiles element
 * each profile fills through AddFTPSettingsToXML. Both parameterless overloads use FilePath, so
 * setting FilePath first redirects loading and saving alike.
 */
using FTP.Logic;
using FTP.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace FTP.Logic
{
    public class ManageProfiles
    {
        #region Global Variables

        private List<FTPSetting> ftpProfiles;
        private string filePath;
        private const String folder = "IxneNex";
        private const String filename = "sklfopflw2902dm2o20.xml";

        #endregion

        #region Getter and Setter

        public List<FTPSetting> FTPProfiles
        {
            get { return ftpProfiles; }
            set { ftpProfiles = value; }
        }

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        #endregion

        #region Constructor

        public ManageProfiles()
        {
            // The path is joined with literal backslashes: the application-data folder, then the
            // subfolder, then the file name.
            filePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + folder + "\\" + filename;
            ftpProfiles = new List<FTPSetting>(50);
        }

        #endregion

        #region Load / Save Ftp Profiles

        public void LoadProfiles(string xmlFilePath)
        {
            // A missing file is not an error: the method returns and leaves the current list
            // unchanged.
            if (File.Exists(xmlFilePath))
            {
                ftpProfiles.Clear();
                XmlDocument doc = new XmlDocument();
                // Load throws on malformed XML, and because the list was cleared just before, it
                // is left empty in that case.
                doc.Load(xmlFilePath);

                // Matches elements with exactly this case-sensitive name at any depth, in document
                // order.
                foreach (XmlNode settings in doc.GetElementsByTagName("ftpsettings"))
                {
                    FTPSetting conf = new FTPSetting();
                    conf.ReadFTPSettingsFromXML(settings);
                    ftpProfiles.Add(conf);
                }
            }
        }

        public void LoadProfiles()
        {
            LoadProfiles(filePath);
        }

        public void SaveProfiles(string xmlFilePath)
        {
            string dirPath = Path.GetDirectoryName(xmlFilePath);

            if (!Directory.Exists(dirPath))
            {
                try
                {
                    Directory.CreateDirectory(dirPath);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Directory could not be created: " + dirPath + " " + e.Message);
                    // The exception is rethrown after logging, so no XML file is written when the
                    // folder cannot be created.
                    throw;
                }
            }

            XmlDocument xmlDoc = new XmlDocument();

            XmlElement root = xmlDoc.CreateElement("xml");
            XmlElement info = xmlDoc.CreateElement("info");
            XmlElement version = xmlDoc.CreateElement("version");
            version.InnerText = "FTP Profiles; V1.0";
            info.AppendChild(version);
            root.AppendChild(info);

            XmlElement profiles = xmlDoc.CreateElement("FTPProfiles");
            root.AppendChild(profiles);

            foreach (FTPSetting profile in ftpProfiles)
            {
                profile.AddFTPSettingsToXML(xmlDoc, profiles);
            }

            xmlDoc.AppendChild(root);

            // Save replaces any existing file, so profiles removed from the list disappear from
            // disk as well.
            xmlDoc.Save(xmlFilePath);
        }

        public void SaveProfiles()
        {
            SaveProfiles(filePath);
        }

        #endregion

        #region Handle FTP-Profiles

        public void CreateNewFTPSetting()
        {
            FTPSetting newProfile = new FTPSetting();
            // The profile is only added to the list and reaches disk at the next SaveProfiles
            // call.
            newProfile.Profilname = FTPResources.NewConnection;
            ftpProfiles.Add(newProfile);

        }

        #endregion

    }
}
