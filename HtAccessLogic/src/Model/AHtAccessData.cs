/*
 * Base for every section of the generated .htaccess: each holds an Enabled flag and a DataType
 * key, produces its text in Generate, and saves and loads its own XML element, with this base
 * handling the shared Enabled and DataType values.
 */
using System;
using System.Xml;

namespace HtAccessLogic.Model
{
    public abstract class AHtAccessData
    {
        /// <summary>
        /// Set by each subclass constructor; LoadSaveLogic.Load uses it to match saved elements to
        /// objects.
        /// </summary>
        protected string _dataType = "";
        private bool _enabled = false;

        protected AHtAccessData() { }

        public bool Enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public string DataType
        {
            get => _dataType;
        }
        public abstract string Generate();
        protected void MakeDirty() { ProjectLogic.INSTANCE.Dirty = true; }

        public virtual void Save(XmlDocument doc, XmlElement n) {
            LoadSaveLogic.AddElement(doc, n, "Enabled", this.Enabled.ToString());
            LoadSaveLogic.AddElement(doc, n, "DataType", _dataType);
        }
        public virtual void Load(XmlDocument doc, XmlNode n) {
            this.Enabled = Convert.ToBoolean(LoadSaveLogic.GetNode(n, "Enabled","False"));
        }
    }
}
