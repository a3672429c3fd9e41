/*
 * Resolves profile groups by name from a named database in a product library. Init must run before
 * GetProfileGroup. GetProfileGroup looks up the database record, wraps it with any caller
 * parameters and asks the library for the group. CreateProductObject builds a group from those
 * parameters using the library's script interpreter.
 */
using Welnevan.ProductConfigurator;
using Welnevan.ProductConfigurator.Data;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting;
using System;
using System.Collections.Generic;

namespace RenviRen.Common.Profiles
{
    public class RenviRenProfileGroupCollection : StaticDefinitionManager<RenviRenProfileGroupParameters, RenviRenProfileGroup>
    {
        private ProductLibrary _library;
        private DocumentGroup _documentGroup;
        private string _databaseName;
        private Dictionary<string, RenviRenProfileGroup> _profileGroups = new Dictionary<string, RenviRenProfileGroup>();

        public RenviRenProfileGroupCollection(ProductLibrary library, string databaseName)
        {
            _library = library;
            _databaseName = databaseName;
        }

        /// <summary>
        /// Fails early with an exception when the library has no document group of that name,
        /// instead of leaving _documentGroup null for later lookups.
        /// </summary>
        public void Init()
        {
            _documentGroup = _library.GetDocumentGroup(_databaseName);

            if (_documentGroup == null)
            {
                throw new Exception(String.Format("Database <{0}> doesn't exist !", _databaseName));
            }
        }

        public RenviRenProfileGroup GetProfileGroup(string name, IDictionary<string, object> parameters = null)
        {
            // Surrounding whitespace is dropped, so " Frame " and "Frame" find the same record;
            // name must not be null.
            name = name.Trim();

            var dataBaseRecord = _documentGroup.GetObject<XmlDatabaseRecord>(name);
            var profileGroupParameters = new RenviRenProfileGroupParameters(name, dataBaseRecord, parameters);

            return _library.GetObject<RenviRenProfileGroup>(profileGroupParameters);
        }

        protected override RenviRenProfileGroup CreateProductObject(RenviRenProfileGroupParameters parameters)
        {
            return parameters.GetProfileGroup(_library.ScriptInterpreter);
        }
    }
}
