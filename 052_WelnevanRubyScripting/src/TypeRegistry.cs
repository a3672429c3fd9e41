/*
 * Resolves type names to descriptors without regard to case. The constructor indexes every
 * descriptor in the interpreter's metadata under its lower-cased display name and each of its
 * alternative names. The indexer and GetType both look names up in this map and throw
 * InvalidParameterTypeException for unknown names.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.RubyScripting
{
    public class TypeRegistry
    {
        private Dictionary<string, TypeDescriptor> _types = new Dictionary<string, TypeDescriptor>();
		
        public TypeRegistry(ScriptInterpreter scriptInterpreter)
        {
            foreach (TypeDescriptor typeDescriptor in scriptInterpreter.Metadata.TypeDescriptors) {
                _types[typeDescriptor.DisplayName.ToLower()] = typeDescriptor;
                foreach (string alternativeName in typeDescriptor.AlternativeNames) {
                    // When two descriptors share a lower-cased name or alias, the one indexed
                    // later overwrites the earlier entry.
                    _types[alternativeName.ToLower()] = typeDescriptor;
                }
            }
        }
		
        public TypeDescriptor this[string name] {
            get {
                return GetType(name);
            }
        }
		
        public TypeDescriptor GetType(string name) {
            if (!_types.ContainsKey(name.ToLower())) throw new InvalidParameterTypeException(name);
            return _types[name.ToLower()];
        }
    }
	
    public class InvalidParameterTypeException : Exception
    {
        public InvalidParameterTypeException(string type) : base(string.Format("Invalid parameter type: < {0} >", type))
        {}
    }
}
