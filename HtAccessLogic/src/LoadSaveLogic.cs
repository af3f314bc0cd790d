/*
 * Reads and writes a project file as XML. A FileInfo block holds the program, software and format
 * version. A FileContent block holds the export folder, the FTP profile and one function element
 * per model section. Each section fills its element in its own Save and reads it back in its own
 * Load, matched by the DataType element it wrote. The GetNode overloads read one value by XPath
 * and return the given default on any failure, and the AddElement overloads write one text child;
 * the model classes use both to build and read their own elements.
 */
using HtAccessLogic.Model;
using System;
using System.Data.Common;
using System.Xml;

namespace HtAccessLogic
{
    public class LoadSaveLogic
    {

        /// <summary>
        /// File format version written into FileInfo/Version.
        /// </summary>
        private const string VERSION = "1";

        public static void Load(string fileName, DataModel model)
        {
            var doc = new XmlDocument();
            doc.Load(fileName);

            GetNode(doc, "/xml/FileInfo/Version", VERSION);

            model.LastExportFolder = GetNode(doc, "/xml/FileContent/LastExportFolder", "");
            model.FtpProfileID = GetNode(doc, "/xml/FileContent/FtpProfileID","");

            //load functions
            XmlNodeList functionNodes = doc.SelectNodes("/xml/FileContent/functions/function");
            // Each function element is routed by its DataType text to the section of that type in
            // the ProjectLogic singleton's model. Unknown or missing types are skipped, and
            // sections with no element in the file keep their current values.
            foreach (XmlNode functionNode in functionNodes)
            {
                string dataType = GetNode(functionNode, "DataType", "");
                AHtAccessData function = ProjectLogic.INSTANCE.GetFunction(dataType);
                if (function != null)
                {
                    function.Load(doc, functionNode);
                }
            }
        }

        public static void Save(string fileName, DataModel model)
        {
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("xml");
            var fileInfo = doc.CreateElement("FileInfo");
            root.AppendChild(fileInfo);

            AddElement(doc, fileInfo, "Prog", Consts.APPNAME);
            AddElement(doc, fileInfo, "SoftwareVersion", Consts.VERSION);
            AddElement(doc, fileInfo, "Version", VERSION);

            doc.AppendChild(root);
            XmlElement fileContent = doc.CreateElement("FileContent");

            AddElement(doc, fileContent, "LastExportFolder", model.LastExportFolder);
            AddElement(doc, fileContent, "FtpProfileID", model.FtpProfileID);
            
            //save functions
            XmlElement functions = doc.CreateElement("functions");
            // Sections are written in list order; Load finds them again by DataType, not by
            // position.
            foreach (var function in model.Functions)
            {
                XmlElement function_node = doc.CreateElement("function");
                function.Save(doc, function_node);
                functions.AppendChild(function_node);
            }
            fileContent.AppendChild(functions);
            root.AppendChild(fileContent);

            doc.Save(fileName);

        }

        /// <summary>
        /// Returns the node's text, or the default when the node is missing, because the exception
        /// from the null result is caught.
        /// </summary>
        public static string GetNode(XmlDocument doc, string xpath, string defaultValue)
        {
            string result = defaultValue;


            try
            {
                result = doc.SelectSingleNode(xpath).InnerText;
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Text such as "12" gives 12; a missing node, "abc" or a value outside the int range keeps
        /// the default.
        /// </summary>
        public static int GetNode(XmlDocument doc, string xpath, int defaultValue)
        {
            int result = defaultValue;


            try
            {
                result = Convert.ToInt32(doc.SelectSingleNode(xpath).InnerText);
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Convert.ToBoolean accepts "True" or "false" in any case, and the catch also maps "-1" to
        /// true and "0" to false. An empty or missing value and any other text keep the default;
        /// for example "yes" fails to parse, matches none of the cases and returns the default.
        /// </summary>
        public static bool GetNode(XmlDocument doc, string xpath, bool defaultValue)
        {
            bool result = defaultValue;
            string temp = "";
            try
            {
                temp = doc.SelectSingleNode(xpath).InnerText;
                result = Convert.ToBoolean(temp);
            }
            catch
            {
                if (temp == "-1") result = true;
                if (temp == "0") result = false;
                if (temp == "") result = defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Same rules as the document overload, but the XPath is taken relative to the given node.
        /// </summary>
        public static int GetNode(XmlNode node, string xpath, int defaultValue)
        {
            int result = defaultValue;


            try
            {
                result = Convert.ToInt32(node.SelectSingleNode(xpath).InnerText);
            }
            catch
            {
            }

            return result;
        }

        public static string GetNode(XmlNode node, string xpath, string defaultValue)
        {
            string result = defaultValue;
            

            try
            {
                result = node.SelectSingleNode(xpath).InnerText;
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Same rules as the document overload, relative to the node; the sections read all their
        /// flags through this one.
        /// </summary>
        public static bool GetNode(XmlNode node, string xpath, bool defaultValue)
        {
            bool result = defaultValue;
            string temp = "";
            try
            {
                temp = node.SelectSingleNode(xpath).InnerText;
                result = Convert.ToBoolean(temp);
            }
            catch
            {
                if (temp == "-1") result = true;
                if (temp == "0") result = false;
                if (temp == "") result = defaultValue;
            }

            return result;
        }

        public static void AddElement(XmlDocument doc, XmlElement node, string name, string data)
        {
            XmlElement e = doc.CreateElement(name);
            e.InnerText = data;
            node.AppendChild(e);
        }

        /// <summary>
        /// Writes "True" or "False", which is the form the bool GetNode overloads read back.
        /// </summary>
        public static void AddElement(XmlDocument doc, XmlElement node, string name, bool data)
        {
            AddElement(doc, node, name, data.ToString());
        }

        public static void AddElement(XmlDocument doc, XmlElement node, string name, int data)
        {
            AddElement(doc, node, name, data.ToString());
        }
    }
}
