/*
 * Gives Ruby scripts lowercase methods over one named document group of the library in the current
 * product tree update context: peek tests whether a record exists, and lookup fetches a record's
 * object with either named parameters from a Ruby hash or positional ones.
 */
using System;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting.Utils;
using IronRuby.Builtins;

namespace Welnevan.ProductConfigurator.Data
{
    public class ScriptXmlDatabase
    {
        DocumentGroup _documentGroup;

        public ScriptXmlDatabase(string name)
        {
            _documentGroup = ProductTreeUpdateContext.Current.Library.GetDocumentGroup(name);
            // Fails at construction, so a script gets an error naming the database rather than a
            // null object.
            if (_documentGroup == null) throw new Exception(string.Format("Database <{0}> doesn't exist !", name));
        }

        public bool peek(string id)
        {
            return _documentGroup.GetObject<XmlDatabaseRecord>(id) != null;
        }

        public object lookup(string id, Hash parameters = null)
        {
            // A missing hash passes null to the record, not an empty dictionary.
            var par = parameters != null ? ScriptUtils.RubyHashToDictionary(parameters) : null;
            var doc = _documentGroup.GetObject<XmlDatabaseRecord>(id);
            if (doc == null) throw new Exception(string.Format("Record <{0}> in database <{1}> doesn't exist !", id, _documentGroup.Id));

            return doc.GetObject(par);
        }

        public object lookup(string id, params object[] parameters)
        {
            // The array is passed by ref, so this helper may replace it before the record receives
            // it.
            RubyHelpers.PrepareParamArray(ref parameters);

            var doc = _documentGroup.GetObject<XmlDatabaseRecord>(id);
            if (doc == null) throw new Exception(string.Format("Record <{0}> in database <{1}> doesn't exist !", id, _documentGroup.Id));
            
            return doc.GetObject(parameters);            
        }
    }
}
