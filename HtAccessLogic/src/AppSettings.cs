/*
 * Keeps the per-user application settings, the language and the auto-update flag, in static fields
 * and stores them as a small XML file under the local application data folder. Load reads that
 * file and first creates it through Init when it is absent. Save rebuilds the whole file from the
 * fields each time. ResetDefaults writes once more and then blocks every later Save, so the file
 * on disk stays as it was at that moment.
 */
using System;
using System.IO;
using System.Xml;

namespace HtAccessLogic
{
    public class AppSettings
    {
        private const string APP_NAME = "DA-HtAccess";
        private const string SETTINGS_FILENAME = "settings.xml";
        private const string XML_ROOT = "xml";

        /// <summary>
        /// Once true, Save returns at once; ResetDefaults and the Reset property set it.
        /// </summary>
        private static bool _reset = false;
        
        private static string _lang = null;
        public static string Lang
        {
            get => _lang;
            set => _lang = value;
        }

        public static bool Reset
        {
            get => _reset;
            set => _reset = value;
        }

        private static bool _autoUpdate = true;

        public static bool AutoUpdate
        {
            get => _autoUpdate;
            set => _autoUpdate = value;
        }


        /// <summary>
        /// Writes &lt;xml&gt; with Lang and AutoUpdate children and replaces the file; AutoUpdate
        /// is stored as bool.ToString, so "True" or "False".
        /// </summary>
        public static void Save() {
            if (_reset) return;
            string fileName = GetSettingsPath();
            var doc = new XmlDocument();
            var root = doc.CreateElement(XML_ROOT);
            CreateTextElement(root, doc.CreateElement("Lang"), Lang);
            CreateTextElement(root, doc.CreateElement("AutoUpdate"), _autoUpdate.ToString());
            doc.AppendChild(root);
            doc.Save(fileName);
        }

        public static void Load() {
            string fileName = GetSettingsPath();
            if (!File.Exists(fileName))
            {
                Init();
            }
            var doc = new XmlDocument();
            doc.Load(fileName);
            // A missing element falls back to the given default through GetSetting; AutoUpdate
            // must read as a boolean string such as "True", or Convert.ToBoolean throws.
            Lang = GetSetting(doc, "Lang", Consts.LANG_UNDEF);
            AutoUpdate = Convert.ToBoolean(GetSetting(doc, "AutoUpdate", "true"));
        }

        /// <summary>
        /// Only the language is set to undefined before writing; AutoUpdate keeps its current
        /// value.
        /// </summary>
        public static void Init() {
            Lang = Consts.LANG_UNDEF;
            Save();
        }

        public static void ResetDefaults()
        {
            // Saves before setting the flag, because once the flag is set every Save does nothing.
            Save();
            _reset = true;
        }

        private static void CreateTextElement(XmlNode root, XmlNode node, string text)
        {
            node.InnerText = text;
            root.AppendChild(node);
        }

        private static string GetSettingsPath()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);            
            folder = Path.Combine(folder, APP_NAME);
            // Creates the folder on first use so that the XML save never meets a missing
            // directory.
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            return Path.Combine(folder, SETTINGS_FILENAME);
        }

        private static string GetSetting(XmlDocument doc, string settingName, string defaultValue)
        {
            string result = "";
            try
            {
                // A missing node makes SelectSingleNode return null, and the exception from
                // reading InnerText routes to the default.
                result = doc.SelectSingleNode("/xml/" + settingName).InnerText;
            } catch
            {
                result = defaultValue;
            }
            return result;
        }

    }
}
