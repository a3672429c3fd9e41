/*
 * Keeps name/value settings in memory and round-trips them through an XML file. The file has a
 * Data section of Item elements and a Custom section that subclasses fill and read. Loading
 * replaces the common entries and hands the Custom node to ReadCustomPart. Saving rebuilds the
 * whole document under a Preferences root and overwrites the file.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Welnevan.Utils;

namespace RenviRen.Common
{
    public class Preferences
    {
        protected string _preferencesFile;
        protected Dictionary<string, string> _data = new Dictionary<string, string>();

        public Preferences(string preferencesFile)
        {
            _preferencesFile = preferencesFile;
            LoadPreferences();
        }
        public void LoadPreferences()
        {
            XmlDocument doc = new XmlDocument();
            // Keeps the loader from fetching external DTDs or entities referenced by the file.
            doc.XmlResolver = null;
            doc.Load(_preferencesFile);
            // A missing Data element throws. A missing Custom element reaches ReadCustomPart as
            // null, so overrides must accept null.
            ReadCommonPart(doc.DocumentElement.SelectSingleNode("Data"));
            ReadCustomPart(doc.DocumentElement.SelectSingleNode("Custom"));
        }
        public void SavePreferences()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement("Preferences");
            doc.AppendChild(node);

            SaveCommonPart(doc);
            SaveCustomPart(doc);
            doc.Save(_preferencesFile);
        }
        private void ReadCommonPart(XmlNode node)
        {
            if (node == null)
                throw new ArgumentException("Syntax error in preferences: \"Data\" tag missing.");
            // Old entries are dropped before reading, and a repeated Item name makes Add throw
            // partway through.
            _data.Clear();
            foreach (XmlNode child in node.SelectNodes("Item"))
            {
                string key = XmlHelper.GetAttribute(child, "name");
                string value = XmlHelper.GetAttribute(child, "value");
                _data.Add(key, value);
            }
        }
        protected virtual void ReadCustomPart(XmlNode node)
        {
        }
        private void SaveCommonPart(XmlDocument doc)
        {
            XmlNode node = doc.CreateElement("Data");
            doc.DocumentElement.AppendChild(node);

            foreach (string key in _data.Keys)
            {
                XmlNode child = doc.CreateElement("Item");
                XmlHelper.AddAttribute(child, "name", key);
                XmlHelper.AddAttribute(child, "value", _data[key]);
                node.AppendChild(child);
            }
        }
        private void SaveCustomPart(XmlDocument doc)
        {
            var node = doc.CreateElement("Custom");
            // The override fills the Custom element before it is appended after Data.
            SaveCustomPart(node);
            doc.DocumentElement.AppendChild(node);
        }
        protected virtual void SaveCustomPart(XmlNode node)
        {
        }
        public void AddItem(string name, string value)
        {
            // Throws when the name already exists, whereas SetItem adds or overwrites.
            _data.Add(name, value);
        }
        public void SetItem(string name, string value)
        {
            _data[name] = value;
        }
        public string GetItem(string name)
        {
            // Throws KeyNotFoundException for an unknown name; HasItem can check first.
            return _data[name];
        }
        public bool HasItem(string name)
        {
            return _data.ContainsKey(name);
        }
        public bool GetBoolItem(string name)
        {
            // Example: "TRUE" or "true" give true, "yes" or "1" give false, and a missing name
            // throws.
            return _data[name].Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase);
        }
        public void MergeCommonPartAndSave(Preferences other)
        {
            foreach (var pair in other._data)
            {
                // Existing values win. Example: this {a=1} merged with other {a=2, b=3} becomes
                // {a=1, b=3}; the custom part is not merged.
                if (!_data.ContainsKey(pair.Key))
                    _data.Add(pair.Key, pair.Value);
            }
            SavePreferences();
        }
    }
}
