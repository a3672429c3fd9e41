/*
 * A read-only record of an XML database that is filled in by Deserialize, while Serialize always
 * throws. A record with a Script element gets a local parametric script built from that code.
 * Otherwise its Data element is kept as an XML string and evaluated by the database's global
 * script code. The GetObject overloads run that script with the caller's values plus parameters
 * that the library's extension handler builds from the record id, data XML and attributes. Merge
 * appends another record's data nodes to this one.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator.Data
{
	public class XmlDatabaseRecord : ManagedObject
	{
		/// <summary>
		/// Set only by Deserialize, so GetObject needs a deserialized record.
		/// </summary>
		private ParametricScript _interpreterScript;

		/// <summary>
		/// Null for script records; Merge uses this to leave them unchanged.
		/// </summary>
		private string _dataElementXml;
		private XElement _dataElement;
		private ScriptInterpreter _scriptInterpreter;
	  /// <summary>
	  /// Attributes of the record element keyed by local name; GetAttributeValue throws
	  /// KeyNotFoundException for a name that is absent.
	  /// </summary>
	  private Dictionary<string, string> _elementAttributes;

	  [IdAttribute]
		public virtual string Id
		{
			get;
			set;
		}

		public virtual ParameterDefinitionCollection ParameterDefinitions
		{
			get;
			set;
		}

		public XmlDatabase Database
		{
			get;
		  private set;
		}

		public XmlDatabaseRecord ()
		{
		}

		/// <summary>
		/// Uses the record's own script text with its parameter definitions; the script name is the
		/// record Id plus a suffix.
		/// </summary>
		private ParametricScript CreateLocalInterpreterScript (XElement scriptElement)
		{
			var scriptProvider = new StaticCodeProvider(scriptElement.Value, this.ParameterDefinitions);

			return new ParametricScript(
				Id + "LocalInterpreterScript",
				_scriptInterpreter,
				scriptProvider,
        Database.Library.XmlDatabaseExtensionHandler.AllScriptInterfaces);
		}

		/// <summary>
		/// Shares the database-wide code, but each record gets its own script instance named after
		/// its Id.
		/// </summary>
		private ParametricScript CreateGlobalInterpreterScript ()
		{
			var scriptProvider = new StaticCodeProvider(Database.GlobalInterpreterScriptCode, this.ParameterDefinitions);

			 return new ParametricScript(
				Id + "GlobalInterpreterScript",
				_scriptInterpreter,
				scriptProvider,
        Database.Library.XmlDatabaseExtensionHandler.AllScriptInterfaces);
		}

		/// <summary>
		/// Rebuilt on every GetObject call, so data merged in after deserialization is included.
		/// </summary>
		private object[][] GetScriptInterpreterParameters ()
		{
			return Database.Library.XmlDatabaseExtensionHandler.GetDbScriptParameters(Id, _dataElementXml, this._elementAttributes);
		}

		public object GetObject (IDictionary<string, object> parameterValues)
		{
			return _interpreterScript.Execute(parameterValues, GetScriptInterpreterParameters());
		}

		public object GetObject (params object[] parameterValuesInOrder)
		{
			return _interpreterScript.Execute(parameterValuesInOrder, GetScriptInterpreterParameters());
		}

		public object GetObject (ParameterInstanceCollection parameters)
		{
			return _interpreterScript.Execute(parameters, GetScriptInterpreterParameters());
		}

		/// <summary>
		/// Does nothing when either record is a script record; otherwise the other record's child
		/// nodes are added to this Data element.
		/// </summary>
		internal void Merge(XmlDatabaseRecord other)
		{
			if (_dataElementXml == null || other._dataElementXml == null)
				return;
			
			_dataElement.Add(other._dataElement.Nodes());
			// Refreshes the cached string that GetScriptInterpreterParameters passes to the
			// script.
			_dataElementXml = _dataElement.ToString();
		}

		/// <summary>
		/// Database files are only read.
		/// </summary>
		protected override System.Xml.Linq.XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
		{
		    throw new NotSupportedException("Xml databases are read-only.");
		}

		/// <summary>
		/// The interpreter and Database must be set first because the script builders read both;
		/// args[0] must be an XmlDatabase or the cast throws.
		/// </summary>
		protected override void Deserialize(XElement elementXml, ManagedDeserializationContext ctx, params object[] args)
		{
			var lib = ctx.Library as ScriptingLibrary;
			_scriptInterpreter = lib.ScriptInterpreter;
			Database = (XmlDatabase)args[0];

			// A record element without an id attribute throws NullReferenceException.
			this.Id = elementXml.Attribute("id").Value;
			this._elementAttributes = elementXml.Attributes().ToDictionary(att => att.Name.LocalName, att => att.Value);

			var parameterDefinitionsXml = elementXml.Element("Parameters");
		    // A record with no Parameters element gets an empty definition collection.
		    ParameterDefinitions = parameterDefinitionsXml != null
		                               ? ctx.Deserialize<ParameterDefinitionCollection>(parameterDefinitionsXml)
		                               : new ParameterDefinitionCollection();

			var scriptXml = elementXml.Element("Script");
			if (scriptXml != null)
			{
				_dataElementXml = null;
				_interpreterScript = CreateLocalInterpreterScript(scriptXml);
			}
			else
			{
				// Without a Script element a Data element is required; if it is missing, the
				// ToString call throws.
				_dataElement = elementXml.Element("Data");
				_dataElementXml = _dataElement.ToString();

				_interpreterScript = CreateGlobalInterpreterScript();
			}

			// The global definitions module is included for both local and global scripts.
			if (Database != null && Database.GlobalDefinitionsModule != null)
				_interpreterScript.IncludeModule(Database.GlobalDefinitionsModule);
		}

	  public bool HasAttribute(string name)
	  {
	    return _elementAttributes.ContainsKey(name);
	  }

	  public string GetAttributeValue(string name)
	  {
	    return _elementAttributes[name];
	  }
	}
}
