/*
 * An XML library that also owns the script interpreter and a type registry. The interpreter must
 * be created first from the script interfaces and user types, because the registry reads its type
 * metadata. After that, the parameter definition collection is registered.
 */
using System;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using System.Collections.Generic;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.RubyScripting
{
	public class ScriptingLibrary : XmlLibrary
	{
		public TypeRegistry TypeRegistry { get; protected set; }
		
		public ScriptInterpreter ScriptInterpreter { get; protected set; }
		
		public ScriptingLibrary(IObjectCache cache, IEnumerable<LibraryRoot> roots, IEnumerable<Type> scriptInterfaces, IEnumerable<TypeDescriptor> userTypes)
			: base(cache, roots)
		{
			ScriptInterpreter = new ScriptInterpreter(this, scriptInterfaces, userTypes);
			TypeRegistry = new TypeRegistry(ScriptInterpreter);

			RegisterManagers();
		}
		
		private void RegisterManagers()
		{
			this.Register<ParameterDefinitionCollection>();
		}
	}
}
