using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.RubyScripting.ParameterManagement
{
    /// <summary>
    /// Raised with the value a parameter held before the change.
    /// </summary>
    public delegate void ParameterChangedDelegate(ParameterInstance parameter, ParameterIndex index, object oldValue);

    /// <summary>
    /// The parameter definitions of a script, kept in definition order; stored as a "Parameters"
    /// element with one "Parameter" element per definition. Its members are virtual so that the
    /// library's proxy hands them on to the object that holds the definitions.
    /// </summary>
    public class ParameterDefinitionCollection : ManagedObject, IEnumerable<ParameterDefinition>
    {
        private List<ParameterDefinition> _definitions = new List<ParameterDefinition>();

        public ParameterDefinitionCollection()
        {
        }

        public ParameterDefinitionCollection(IEnumerable<ParameterDefinition> parameterDefinitions)
        {
            _definitions.AddRange(parameterDefinitions);
        }

        public virtual IEnumerable<string> NamesInDefinitionOrder
        {
            get { return _definitions.Select(d => d.ParameterName).ToArray(); }
        }

        public virtual bool ContainsParameterDefinition(string parameterName)
        {
            return _definitions.Any(d => d.ParameterName == parameterName);
        }

        /// <summary>
        /// A new collection holding copies of the definitions.
        /// </summary>
        public virtual ParameterDefinitionCollection Clone()
        {
            return new ParameterDefinitionCollection(_definitions.Select(d => d.Clone()));
        }

        public virtual IEnumerator<ParameterDefinition> GetEnumerator()
        {
            return _definitions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            ((ParameterDefinitionCollection)clone)._definitions = _definitions.Select(d => d.Clone()).ToList();
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            return new XElement(name ?? "Parameters",
                _definitions.Select(d => new XElement("Parameter",
                    new XAttribute("name", d.ParameterName),
                    new XAttribute("type", d.ElementType.DisplayName),
                    new XAttribute("dimension", d.ArrayDimension),
                    new XAttribute("default", d.MetricDefaultValueString ?? ""),
                    new XAttribute("imperialDefault", d.ImperialDefaultValueString ?? ""),
                    new XAttribute("description", d.Description ?? ""))));
        }

        /// <summary>
        /// The types are looked up by name in the type registry of the scripting library that
        /// reads the document.
        /// </summary>
        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            var library = (ScriptingLibrary)ctx.Library;
            _definitions = xml.Elements("Parameter").Select(e => new ParameterDefinition(
                (string)e.Attribute("name"),
                library.TypeRegistry[(string)e.Attribute("type")],
                (int?)e.Attribute("dimension") ?? 0,
                (string)e.Attribute("default"),
                (string)e.Attribute("imperialDefault"),
                (string)e.Attribute("description"),
                library.ScriptInterpreter)).ToList();
        }
    }
}
