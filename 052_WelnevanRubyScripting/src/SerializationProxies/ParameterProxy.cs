/*
 * Builds serializable snapshots of parameter instances. The collection proxy walks a collection's
 * definitions and keeps a name, value and change-data proxy only for parameters whose value
 * differs from the definition default. Lookup by name returns the first match or null, so a
 * parameter still at its default is simply not found.
 */
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.Serialization.Attributes;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.RubyScripting.SerializationProxies
{
    public class ParameterInstanceCollectionProxy
    {
        [ChildAttribute("Parameters")]
        private List<ParameterProxy> _parameters;

        protected ParameterInstanceCollectionProxy() { }

        public ParameterInstanceCollectionProxy(ParameterInstanceCollection collection)
        {
            _parameters = new List<ParameterProxy>();
            foreach (var def in collection.ParameterDefinitions)
            {
                var instance = collection[def.ParameterName];
                // Skipping default values means only overridden parameters are stored.
                if (!def.ValuesEqual(instance.Value, def.GetDefaultValueObject()))
                {
                    var proxy = new ParameterProxy(instance);
                    _parameters.Add(proxy);
                }
            }
        }

        public ParameterProxy this[string name]
        {
            get
            {
                // Null when no stored proxy has this name.
                return _parameters.FirstOrDefault(e =>
                    e.Name == name);
            }
        }
    }

    public class ParameterProxy
    {
        public string Name { get; private set; }
        public object Value { get; private set; }
        public ParameterManagement.IParameterData Data { get; private set; }

        protected ParameterProxy() { }

        public ParameterProxy(ParameterInstance parameter)
        {
            Name = parameter.Name;
            Value = parameter.Value;
            Data = parameter.Data;
        }
    }

}
