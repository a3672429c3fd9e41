/*
 * Loads per-language string tables from an XML file and looks up texts by id in the current
 * language. The constructor reads every Database/LocalizationData node into three maps: language
 * name to id, id to culture id, and id to string table. It then makes the first loaded language
 * current, and also the default unless a node was marked default. Lookups go through
 * CurrentLanguage, which falls back to the default when the current id has no table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welnevan.Utils;

namespace RenviRen.Common
{
    public abstract class Localization
    {
        public string this[string id]
        {
            get
            {
                // A missing key is returned unchanged; for example, if Save is absent from the
                // current table, this["Save"] yields "Save".
                return !_dictionary[CurrentLanguage].ContainsKey(id)
                    ? id
                    : _dictionary[CurrentLanguage][id];
            }
        }
        public IEnumerable<string> LanguageNames
        {
            get { return _languages.Keys; }
        }
        public string CurrentLanguage
        {
            get
            {
                // Setting an unloaded id does not throw. Example: with only de and en loaded and
                // de as default, setting fr makes this getter return de.
                return !_dictionary.ContainsKey(_currentLanguage)
                    ? _defaultLanguage
                    : _currentLanguage;
            }
            set { _currentLanguage = value; }
        }
        public string CurrentLanguageName
        {
            get { return GetLanguageName(CurrentLanguage); }
        }
        public string CurrentCultureId
        {
            get { return _cultureIds[CurrentLanguage]; }
        }
        public Dictionary<string, string> CurrentDictionary
        {
            get { return _dictionary[CurrentLanguage]; }
        }
        public Dictionary<string, Dictionary<string, string>> FullDictionary
        {
            get { return _dictionary; }
        }
        protected string _currentLanguage;
        protected string _defaultLanguage;
        protected Dictionary<string, string> _languages = new Dictionary<string, string>();
        protected Dictionary<string, string> _cultureIds = new Dictionary<string, string>();
        protected Dictionary<string, Dictionary<string, string>> _dictionary = new Dictionary<string, Dictionary<string, string>>();

        protected Localization(string xmlDatabasePath)
        {
            ReadInput(xmlDatabasePath);
            // First throws when the file contained no LocalizationData nodes.
            _currentLanguage = _dictionary.Keys.First();
            if (_defaultLanguage == null)
                _defaultLanguage = _currentLanguage;
        }
        private void ReadInput(string xmlDatabasePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlDatabasePath);
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("Database/LocalizationData"))
            {
                string id = XmlHelper.GetAttribute(node, "id");
                if (!_dictionary.ContainsKey(id))
                    _dictionary.Add(id, new Dictionary<string, string>());

                // Each name and each id may appear only once: a repeated name, or a repeated id
                // reaching the culture map, makes Dictionary.Add throw.
                _languages.Add(XmlHelper.GetAttribute(node, "name"), id);
                _cultureIds.Add(id, XmlHelper.GetAttribute(node, "cultureId"));
                // If several nodes are marked default, the last one read wins.
                if (XmlHelper.HasAttribute(node, "default") && XmlHelper.GetBoolAttribute(node, "default"))
                    _defaultLanguage = id;

                foreach (XmlNode dataNode in node.SelectNodes("Data/String"))
                {
                    string key = XmlHelper.GetAttribute(dataNode, "id");
                    string value = XmlHelper.GetAttribute(dataNode, "value");

                    // A repeated string id within one language makes Add throw.
                    _dictionary[id].Add(key, value);
                }
            }
        }
        public string GetLanguageId(string name)
        {
            return _languages[name];
        }
        public string GetLanguageName(string id)
        {
            // Reverse lookup by scanning the names; throws InvalidOperationException when no name
            // maps to the id.
            return _languages.Keys.First(x => _languages[x] == id);
        }
    }
}
