using System.Collections.Generic;

namespace Welnevan.ProductConfigurator.Data
{
    /// <summary>
    /// An instance of this class gets provided to the XMLDocument ScriptInterface and
    /// the XMLNode ScriptInterface
    /// </summary>
    public sealed class RootAttributes
    {
        IDictionary<string, string> _values;

        public RootAttributes(IDictionary<string, string> values)
        {
            _values = values;
        }
        
        /// <summary>
        /// An attribute that is not present throws KeyNotFoundException.
        /// </summary>
        public string this[string name]
        {
            get
            {
                return _values[name];
            }
        }
    }
}
