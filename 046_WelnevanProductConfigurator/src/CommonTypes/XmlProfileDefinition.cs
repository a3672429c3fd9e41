/*
 * Defines a profile loaded from XML whose shape comes from a parametric script. Deserialize reads
 * the ID, the parameter definitions and a coordinate expression, and builds the script against the
 * library's interpreter. Parameter values arrive as an existing collection, a string-keyed
 * dictionary, a Ruby Hash or an ordered sequence, and become an XmlProfile. CreateProductObject
 * runs the script on those parameters and turns the result into a ProfileShape. Failures in
 * creation are rethrown as ResourceProfileException tagged with a profile Id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.ParameterManagement;
using IronRuby.Builtins;

namespace Welnevan.ProductConfigurator.CommonTypes
{
    [Managed]
    [EnableStaticProxyGeneration]
    public class XmlProfileDefinition : ManagedDefinition<XmlProfile, ProfileShape>, IScriptCodeProvider
    {
        #region Properties
        /// <summary>
        /// Taken from the owning ProductLibrary during Deserialize; used both to run the script and
        /// to convert its result.
        /// </summary>
        public virtual ScriptInterpreter ScriptInterpreter { get; set; }

        [Id]
        public virtual string Id { get; set; }
        public virtual string DisplayName { get; set; }
        public virtual string Group { get; set; }
        public virtual string Note { get; set; }
        #endregion Properties

        #region Composite Objects
        public event Action Changed;
        #endregion Composite Objects

        #region Generated object references
        public virtual ParameterDefinitionCollection ParameterDefinitionCollection { get; set; }

        /// <summary>
        /// Holds the coordinate expression prefixed with "return ", so the script yields the
        /// coordinates as its value.
        /// </summary>
        public virtual string ScriptCode { get; set; }
        public virtual ParametricScript Script { get; set; }
        #endregion Generated object references

        #region External parameter factory methods
        /// <summary>
        /// Builds an empty collection from the definitions with no values set; any constructor
        /// failure is rethrown with this Id.
        /// </summary>
        internal ParameterInstanceCollection CreateParameterInstanceCollection()
        {
            try
            {
                return new ParameterInstanceCollection(ParameterDefinitionCollection);
            }
            catch (Exception ex)
            {
                throw new ResourceProfileException(Id, ex);
            }
        }
        /// <summary>
        /// Each overload builds a fresh collection and sets the values as Callobject changes. Any
        /// failure, including a rejected value, is rethrown carrying this Id.
        /// </summary>
        internal ParameterInstanceCollection CreateParameterInstanceCollection(IDictionary<string, object> parameterValues)
        {
            try
            {
                var parameters = new ParameterInstanceCollection(ParameterDefinitionCollection);
                parameters.SetValues(parameterValues, ValueChangeType.Callobject);
                return parameters;
            }
            catch (Exception ex)
            {
                throw new ResourceProfileException(Id, ex);
            }
        }
        internal ParameterInstanceCollection CreateParameterInstanceCollection(Hash parameterValues)
        {
            try
            {
                var parameters = new ParameterInstanceCollection(ParameterDefinitionCollection);
                parameters.SetValues(parameterValues, ValueChangeType.Callobject);
                return parameters;
            }
            catch (Exception ex)
            {
                throw new ResourceProfileException(Id, ex);
            }
        }
        internal ParameterInstanceCollection CreateParameterInstanceCollection(IEnumerable<object> parameterValuesInOrder)
        {
            try
            {
                var parameters = new ParameterInstanceCollection(ParameterDefinitionCollection);
                parameters.SetValues(parameterValuesInOrder, ValueChangeType.Callobject);
                return parameters;
            }
            catch (Exception ex)
            {
                throw new ResourceProfileException(Id, ex);
            }
        }

        /// <summary>
        /// Exceptions here are not wrapped. The cast throws InvalidCastException if the converted
        /// script result is not an IProfileShape.
        /// </summary>
        public IProfileShape CreateProfile(ParameterInstanceCollection parameters)
        {
            var sr = Script.Execute(parameters);
            return (IProfileShape)ProfileType.Instance.ConvertToFrameworkObject(sr, ScriptInterpreter);
        }
        #endregion External parameter factory methods

        #region Creation and generation
        protected override XmlProfile CreateEmptyParameterObject()
        {
            return new XmlProfile(Id, CreateParameterInstanceCollection());
        }
        /// <summary>
        /// Checks run in this order and the first match wins; a null argument or any other type
        /// gives null.
        /// </summary>
        protected override XmlProfile TryCreateRealParameterObject(object maybeProxyParameters, ICreationContext creationContext)
        {
            if (maybeProxyParameters is ParameterInstanceCollection)
                return new XmlProfile(Id, (ParameterInstanceCollection)maybeProxyParameters);
            if (maybeProxyParameters is IDictionary<string, object>)
                return new XmlProfile(Id, CreateParameterInstanceCollection((IDictionary<string, object>)maybeProxyParameters));
            if (maybeProxyParameters is Hash)
                return new XmlProfile(Id, CreateParameterInstanceCollection((Hash)maybeProxyParameters));
            if (maybeProxyParameters is IEnumerable<object>)
                return new XmlProfile(Id, CreateParameterInstanceCollection((IEnumerable<object>)maybeProxyParameters));
            return null;
        }
        #endregion Creation

        #region Serialization
        /// <summary>
        /// Steps depend on order: Id and ScriptInterpreter must be set before the ParametricScript
        /// is built, because both are passed to its constructor.
        /// </summary>
        protected override void Deserialize(XElement element, ManagedDeserializationContext ctx, params object[] args)
        {
            Id = (string)element.Attribute("ID");
            ParameterDefinitionCollection = ctx.Deserialize<ParameterDefinitionCollection>(element.Element("Parameters"));
            // For example, a Coords value of "[[0,0],[10,0]]" becomes "return [[0,0],[10,0]]". If
            // the Nodes element is missing, Attribute is called on null and throws
            // NullReferenceException.
            ScriptCode = "return " + element.Element("Nodes").Attribute("Coords").Value;
            // Throws InvalidCastException if the context's library is not a ProductLibrary.
            ScriptInterpreter = ((ProductLibrary)ctx.Library).ScriptInterpreter;
            // Passes this definition as the IScriptCodeProvider, which exposes ScriptCode.
            Script = new ParametricScript(Id, ScriptInterpreter, this);
        }
        #endregion Serialization

        #region Class Variables, Configuration, Conversion
        protected override ProfileShape CreateProductObject(XmlProfile parameters)
        {
            try
            {
                var profile = CreateProfile(parameters.Parameters);
                // A result that is already a ProfileShape is returned as is; any other
                // IProfileShape is evaluated against the interpreter's library. A null result
                // throws here and is wrapped below.
                return profile as ProfileShape ?? profile.EvaluateProfile(ScriptInterpreter.Library);
            }
            catch (Exception ex)
            {
                // Uses the Id carried by the parameter object, not this definition's Id.
                throw new ResourceProfileException(parameters.Id, ex);
            }
        }
        #endregion Class Variables, Configuration, Conversion

        #region Other
        /// <summary>
        /// Returns only the Id, so a definition with no ID attribute prints as null.
        /// </summary>
        public override string ToString()
        {
            return Id;
        }
        #endregion Other
    }
}
